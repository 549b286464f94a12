/*
 * A UGUI graphic that draws a mesh supplied from outside instead of building its own vertices. The
 * owner assigns sharedMesh and texture. The component pushes sharedMesh into its CanvasRenderer on
 * each pre-render rebuild and again every frame.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

namespace DragonBones
{
    /// <summary>
    /// 龙骨UGUI接口实现类。
    /// </summary>
    [DisallowMultipleComponent]
    [RequireComponent(typeof(CanvasRenderer), typeof(RectTransform))]
    [ExecuteInEditMode]
    public class UnityUGUIDisplay : MaskableGraphic
    {
        [HideInInspector]
        public Mesh sharedMesh;

        private Texture _Texture;
        public override Texture mainTexture
        {
            get
            {
                // With no texture assigned, the material's own main texture is used.
                return _Texture == null ? material.mainTexture : _Texture;
            }
        }

        public Texture texture
        {
            get
            {
                return _Texture;
            }

            set
            {
                // Assigning the same texture again returns early, so no material rebuild is
                // queued.
                if (_Texture == value)
                {
                    return;
                }

                _Texture = value;

                // Marking the material dirty makes the canvas pick up the new mainTexture.
                SetMaterialDirty();
            }
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            // Generated geometry is left empty, because the visible mesh is set directly from
            // sharedMesh.
            vh.Clear();
        }

        public override void Rebuild(CanvasUpdate update)
        {
            base.Rebuild(update);

            // A culled renderer gets no mesh during rebuild.
            if (canvasRenderer.cull)
            {
                return;
            }

            if (update == CanvasUpdate.PreRender)
            {
                canvasRenderer.SetMesh(this.sharedMesh);
            }
        }

        private void Update()
        {
            // This runs every frame and ignores culling, so edits to sharedMesh reach the renderer
            // without waiting for a canvas rebuild.
            canvasRenderer.SetMesh(this.sharedMesh);
        }
    }
}
