using UnityEngine;

/// <summary>
/// A character's shoe: its sprite and effect. The kick animation turns the shoe; the tilt while
/// moving stops past maxShoeTurn.
/// </summary>
public class Shoe : MonoBehaviour
{
    /// <summary>
    /// Compared with the shoe root's rotation.z, a quaternion component (10 degrees is about 0.087).
    /// </summary>
    public float maxShoeTurn = 0.25f;
    public SpriteRenderer shoe;

    private GameObject m_Effect;

    /// <summary>
    /// Set on a kick press (CharacterControl.ShoeKick).
    /// </summary>
    public bool IsCanKick { get; set; }

    /// <summary>
    /// Shows the shoe sprite and replaces the effect with a copy of the given one (none if null).
    /// </summary>
    public void SetInfo(Sprite shoeSprite, GameObject effect, EnumsManager.FieldPlay field)
    {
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
