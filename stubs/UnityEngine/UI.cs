// Stand-in for UnityEngine.UI (Graphic, Image, Text, RawImage, Button, Slider, Toggle, InputField; plain, no canvas batching).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public enum CanvasUpdate { Prelayout = 0, Layout = 1, PostLayout = 2, PreRender = 3, LatePreRender = 4, MaxUpdateValue = 5 }

    /// <summary>
    /// Base of the drawn UI elements. There is no deferred canvas update: marking an active graphic
    /// dirty rebuilds it at once, Rebuild(CanvasUpdate.PreRender) handing the generated mesh to its
    /// CanvasRenderer.
    /// </summary>
    public abstract class Graphic : UIBehaviour
    {
        private static Material s_DefaultGraphicMaterial;

        private Color m_Color = Color.white;
        private Material m_Material;
        private CanvasRenderer m_CanvasRenderer;
        private Mesh m_Mesh;

        public virtual Color color { get { return m_Color; } set { m_Color = value; SetVerticesDirty(); } }

        public static Material defaultGraphicMaterial
        {
            get
            {
                if (s_DefaultGraphicMaterial == null) s_DefaultGraphicMaterial = new Material { name = "Default UI Material" };
                return s_DefaultGraphicMaterial;
            }
        }

        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultGraphicMaterial; }
            set { m_Material = value; SetMaterialDirty(); }
        }

        public virtual Texture mainTexture { get { return material.mainTexture; } }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                if (m_CanvasRenderer == null) m_CanvasRenderer = GetComponent<CanvasRenderer>();
                if (m_CanvasRenderer == null) m_CanvasRenderer = gameObject.AddComponent<CanvasRenderer>();
                return m_CanvasRenderer;
            }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform ?? GetComponent<RectTransform>(); }
        }

        public virtual void SetVerticesDirty() { RebuildNow(); }

        public virtual void SetMaterialDirty() { RebuildNow(); }

        private void RebuildNow()
        {
            if (IsActive()) Rebuild(CanvasUpdate.PreRender);
        }

        /// <summary>At PreRender, fills the graphic's mesh from OnPopulateMesh and sets it on the CanvasRenderer.</summary>
        public virtual void Rebuild(CanvasUpdate update)
        {
            if (canvasRenderer.cull || update != CanvasUpdate.PreRender) return;
            using (VertexHelper vh = new VertexHelper())
            {
                OnPopulateMesh(vh);
                if (m_Mesh == null) m_Mesh = new Mesh { name = "Graphic Mesh" };
                vh.FillMesh(m_Mesh);
            }
            canvasRenderer.SetMesh(m_Mesh);
        }

        /// <summary>A quad of the RectTransform's size around its position, in the graphic's color.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            RectTransform rt = rectTransform;
            Vector2 h = rt != null ? rt.sizeDelta * 0.5f : Vector2.zero;
            Color32 c = color;
            vh.AddVert(new Vector3(-h.x, -h.y, 0f), c, new Vector2(0f, 0f));
            vh.AddVert(new Vector3(-h.x, h.y, 0f), c, new Vector2(0f, 1f));
            vh.AddVert(new Vector3(h.x, h.y, 0f), c, new Vector2(1f, 1f));
            vh.AddVert(new Vector3(h.x, -h.y, 0f), c, new Vector2(1f, 0f));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }

        private float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        public Type type { get; set; }

        /// <summary>Part shown of a Filled image, clamped to [0, 1].</summary>
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        public override Texture mainTexture { get { return sprite != null ? sprite.texture : base.mainTexture; } }

        /// <summary>Sizes the RectTransform to the sprite's pixel size (100 pixels per unit on both sides).</summary>
        public void SetNativeSize()
        {
            RectTransform rt = rectTransform;
            if (sprite == null || rt == null) return;
            rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }

        public override Texture mainTexture { get { return texture != null ? texture : base.mainTexture; } }
    }

    public class Text : MaskableGraphic
    {
        private string m_Text = "";

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    /// <summary>Base of the input controls: interactable state and the graphic it tints.</summary>
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;

        public Graphic targetGraphic;

        /// <summary>The target graphic as an Image, else the Image on this object.</summary>
        public Image image
        {
            get { return targetGraphic as Image ?? GetComponent<Image>(); }
            set { targetGraphic = value; }
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        [System.Serializable]
        public class SliderEvent : UnityEvent<float> { }

        private float m_MaxValue = 1f;
        private float m_Value;

        public SliderEvent onValueChanged = new SliderEvent();

        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }

        /// <summary>Clamped to [0, maxValue]; a change fires onValueChanged.</summary>
        public float value { get { return m_Value; } set { Set(value); } }

        private void Set(float input)
        {
            float v = Mathf.Clamp(input, 0f, m_MaxValue);
            if (v == m_Value) return;
            m_Value = v;
            onValueChanged.Invoke(v);
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [System.Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        private bool m_IsOn = true;

        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>A change fires onValueChanged.</summary>
        public bool isOn { get { return m_IsOn; } set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); } }

        /// <summary>A tap flips isOn.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable) isOn = !isOn;
        }
    }

    public class InputField : Selectable
    {
        [System.Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [System.Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        private string m_Text = "";

        /// <summary>Longest text kept; 0 means no limit.</summary>
        public int characterLimit;

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        /// <summary>Setting the text cuts it to characterLimit and fires onValueChanged when it changed (as Unity's setter does); onEndEdit is the host's to fire.</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == m_Text) return;
                m_Text = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
