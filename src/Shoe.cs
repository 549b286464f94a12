using UnityEngine;

/// <summary>
/// A character's shoe: its sprite and effect, and the short window after a kick press in which it
/// can kick. The kick animation turns the shoe; the tilt while moving stops past maxShoeTurn.
/// </summary>
public class Shoe : MonoBehaviour
{
    public const float KICK_TIME = 0.25f;

    /// <summary>
    /// Compared with the shoe root's rotation.z, a quaternion component (10 degrees is about 0.087).
    /// </summary>
    public float maxShoeTurn = 0.25f;
    public SpriteRenderer shoe;
    public int fieldPlay;

    private GameObject m_Effect;
    private bool m_IsCanKick;
    private float m_KickTime;

    /// <summary>
    /// Set on a kick press; clears itself KICK_TIME seconds later.
    /// </summary>
    public bool IsCanKick
    {
        get { return m_IsCanKick; }
        set
        {
            m_IsCanKick = value;
            m_KickTime = value ? KICK_TIME : 0;
        }
    }

    void Update()
    {
        if (!m_IsCanKick) return;
        m_KickTime -= Time.deltaTime;
        if (m_KickTime <= 0) {
            m_IsCanKick = false;
        }
    }

    /// <summary>
    /// Shows the shoe sprite and replaces the effect with a copy of the given one (none if null).
    /// </summary>
    public void SetInfo(Sprite shoeSprite, GameObject effect, EnumsManager.FieldPlay field)
    {
        fieldPlay = (int)field;
        if (shoe == null) {
            shoe = GetComponent<SpriteRenderer>();
        }
        if (shoe != null) {
            shoe.sprite = shoeSprite;
        }
        if (m_Effect != null) {
            Destroy(m_Effect);
            m_Effect = null;
        }
        if (effect != null) {
            m_Effect = Instantiate(effect);
            m_Effect.transform.parent = transform;
            m_Effect.transform.position = transform.position;
            m_Effect.SetActive(true);
        }
    }
}
