/*
 * Tints a stadium's crowd and swaps its sprites over time. Start reads the shared sprite groups
 * and colors from AudienceData, picks one color for the whole stadium and tints the crowd objects'
 * children. Update runs ChangeSprite, which after each interval picks a new sprite set per crowd
 * object and assigns it child by child.
 */
using UnityEngine;

[System.Serializable]
public class Audience 
{
    public int idGroup = 0;
    public GameObject audience = null;
}

public class AudienceByStadium : MonoBehaviour 
{
    public Audience[] groupAudience;

    [SerializeField] float m_TimeMinChangeSprite = 2f;

    GroupsAudienceSprite[] m_ListAudienceSprite = null;
    UnityEngine.Color[] m_AudienceColor = null;

    int m_RandomColor = 0;
    int m_NumPosition = 0;

    SpriteRenderer m_GrandChildSpriteRender = null;
    float m_RandomTime = 0f;
    int m_RandomIndex = 0;
    float m_CountTime = 0f;

    void Start()
    {
        m_ListAudienceSprite = TSingleton<AudienceData>.Instance.GroupAudience;
        m_AudienceColor = TSingleton<AudienceData>.Instance.AudienceColor;

        m_NumPosition = this.groupAudience.Length;
        m_RandomColor = UnityEngine.Random.Range(0, m_AudienceColor.Length);

        ChangeColorAdience();
    }

    void ChangeColorAdience()
    {
        for (int i = 0; i < m_NumPosition; i++)
        {
            for (int j = 0, maxJ = this.groupAudience[i].audience.transform.childCount; j < maxJ; j++)
            {
                m_GrandChildSpriteRender = this.groupAudience[i].audience.transform.GetChild(j).GetComponent<SpriteRenderer>();

                if (m_GrandChildSpriteRender != null)
                {
                    // Only children at odd positions (1, 3, 5 and so on) get the stadium color;
                    // even ones keep their own.
                    if (j % 2 == 1)
                    {
                        m_GrandChildSpriteRender.color = m_AudienceColor[m_RandomColor];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rerolls m_RandomIndex until it differs from its current value, recursing on a repeat: with 3
    /// sets and current index 1, a roll of 1 calls again. With one set or none the index is left as
    /// it was. The index is shared, so each crowd object is compared against the choice made for
    /// the one before it.
    /// </summary>
    void DetermineNextIndex(int childIndex)
    {
        int previousIndex = m_RandomIndex;
        int maxIdx = this.m_ListAudienceSprite[childIndex].audienceSprites.Length;

        if (maxIdx <= 1)
            return;

        m_RandomIndex = UnityEngine.Random.Range(0, maxIdx);
        if (m_RandomIndex == previousIndex)
            DetermineNextIndex(childIndex);
    }

    void ChangeSprite()
    {
        m_CountTime += Time.deltaTime;
        // The strict comparison means the swap happens on the first frame after the accumulated
        // time passes m_TimeMinChangeSprite.
        if (m_CountTime > m_TimeMinChangeSprite)
        {
            for (int i = 0; i < m_NumPosition; i++)
            {
                int childCount = this.groupAudience[i].audience.transform.childCount;

                DetermineNextIndex(this.groupAudience[i].idGroup);

                for (int j = 0; j < childCount; j++)
                {
                    // Child j takes layer[j] of the chosen set, so each set needs at least as many
                    // layers as the crowd object has children.
                    this.groupAudience[i].audience.transform.GetChild(j).GetComponent<SpriteRenderer>().sprite =
                        this.m_ListAudienceSprite[this.groupAudience[i].idGroup].audienceSprites[m_RandomIndex].layer[j];
                }
            }

            m_CountTime = 0f;
        }
    }

    void Update()
    {
        ChangeSprite();
    }
}
