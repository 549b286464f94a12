/*
 * Shows the player's current head, face, shoes, ball, glasses and hat on UI images, read from the
 * skin managers in DataCommon, along with a particle effect for the current shoe. FillData runs at
 * Start and can run again to redraw. ChangeShoes swaps in one shoe by index without changing the
 * saved choice. Shoe effects are instantiated once per shoe index, kept in two parallel lists,
 * reused and toggled afterwards, and hidden when the object is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterPreview : MonoBehaviour
{
    [SerializeField] public Image head;
    [SerializeField] public Image face;
    
    [SerializeField] public Image glass;
    /// <summary>
    /// Index of the worn glasses as read in FillData; it is -1 until then, and FillData hides the
    /// image for any negative index.
    /// </summary>
    int m_CurrentGlass = -1;
    [SerializeField] public Image hat;
    int m_CurrentHat = -1;
    [SerializeField] public Image shoes;
    [SerializeField] public Image ball;
    [SerializeField] public Transform effectTransform;
    /// <summary>
    /// Parallel lists: m_ListEffectShoe[k] is the effect instance created for shoe index
    /// m_ListIndex[k], so each shoe's effect is built at most once.
    /// </summary>
    public List<GameObject> m_ListEffectShoe = new List<GameObject>();
    public List<int> m_ListIndex = new List<int>();

    void Start()
    {
        FillData();
    }

    /// <summary>
    /// Each image is optional: a null reference skips its category, so a preview can show only some
    /// parts.
    /// </summary>
    void FillData()
    {
        if (head != null)
        {
            head.sprite = DataCommon.s_Instance.GetSkinByType<HeadSkinManager>().CurrentData().Head;
        }
        if (face != null)
        {
            face.sprite = DataCommon.s_Instance.GetSkinByType<HeadSkinManager>().CurrentData().Face.WinEmotion;
        }
        if(shoes != null)
        {
            ShoeSkinManager data = DataCommon.s_Instance.GetSkinByType<ShoeSkinManager>();

            int index = data.CurrentIndex;
            shoes.sprite = data.CurrentData().Shoe;
            SetEffectShoes(data, index);
        }
        if(ball != null)
        {
            ball.sprite = DataCommon.s_Instance.GetSkinByType<BallManager>().CurrentData().Ball;
        }
        
        if(glass != null)
        {
            GlassSkinManager data = DataCommon.s_Instance.GetSkinByType<GlassSkinManager>();
            
            glass.sprite = data.CurrentData().Glass;
            m_CurrentGlass = DataCommon.s_Instance.GetSkinByType<GlassSkinManager>().CurrentIndex;

            // Glasses show only when an index is set (not negative) and that item is unlocked;
            // otherwise the sprite is assigned but the image stays hidden.
            glass.gameObject.SetActive(m_CurrentGlass >= 0 && data.CurrentData().IsUnlocked);
        }
        
        if(hat != null)
        {
            HatSkinManager data = DataCommon.s_Instance.GetSkinByType<HatSkinManager>();
            
            hat.sprite = data.CurrentData().Hat;
            m_CurrentHat = DataCommon.s_Instance.GetSkinByType<HatSkinManager>().CurrentIndex;

            hat.gameObject.SetActive(m_CurrentHat >= 0 && data.CurrentData().IsUnlocked);
        }        
    }

    /// <summary>
    /// Shows the shoe at the given index and its effect on the preview without changing the saved
    /// current shoe.
    /// </summary>
    public void ChangeShoes(int index)
    {
        ShoeSkinManager data = DataCommon.s_Instance.GetSkinByType<ShoeSkinManager>();
        
        shoes.sprite = data.GetData(index).Shoe;
        SetEffectShoes(data, index);
    }

    private void OnDisable()
    {
        foreach (GameObject go in m_ListEffectShoe)
        {
            go.SetActive(false);
        }
    }

    void SetEffectShoes(ShoeSkinManager data, int index)
    {
        // Hides every cached effect first, so at most one shoe effect is active after this call.
        foreach (GameObject go in m_ListEffectShoe)
        {
            go.SetActive(false);
        }

        GameObject effectGO;
        if (data.GetData(index).Effect != null)
        {
            // The first request for an index instantiates the prefab and records it; later
            // requests reuse the stored instance at the same list position.
            if (!m_ListIndex.Contains(index))
            {
                effectGO = Instantiate(data.GetData(index).Effect);
                m_ListIndex.Add(index);
                m_ListEffectShoe.Add(effectGO);
            }
            else
            {
                int indexOf = m_ListIndex.IndexOf(index);
                effectGO = m_ListEffectShoe[indexOf];
            }

            effectGO.transform.parent =  effectTransform;
            effectGO.transform.position = effectTransform.position;

            // Scale 20 is set on the root and its direct children only; deeper descendants keep
            // their own scale.
            effectGO.transform.localScale = Vector3.one * 20;
            foreach (Transform child in effectGO.transform)
            {
                child.localScale = Vector3.one * 20;
            }
            
            effectGO.SetActive(true);
        }
    }
}
