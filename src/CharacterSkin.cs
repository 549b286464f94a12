/*
 * Dresses a character with head, shoe, hat and glasses art, and drives its shoe tilt and animator.
 * Awake decides from the GameObject name whether this is the computer player and creates the
 * SkinManager that Init uses, so Init must run after Awake. The CPU takes its skin indices from
 * the GameController singleton, while the human side asks SkinManager with index -1 and shows hats
 * and glasses only when they are unlocked. RotateShoe and StopRotate act on rootShoe, and the
 * animation helpers play or query layer 0 states of myAnim by the enum value's name.
 */
using UnityEngine;

public class CharacterSkin : MonoBehaviour
{
    public bool isCpu;
    public Head head;
    public Shoe shoe;
    public SpriteRenderer hat;
    public SpriteRenderer glass;

    public GameObject rootShoe;
    public Transform rootHead;
    public Animator myAnim;

    protected SkinManager    skin;

    /// <summary>
    /// Tilt used by RotateShoe: 10 degrees about z, applied as +10 or -10 depending on field and
    /// direction.
    /// </summary>
    private Vector3 m_EulerAngel = new Vector3(0, 0, 10);

    protected virtual void Awake()
    {
        // The CPU flag is set only when the GameObject is named exactly "Cpu"; any other name
        // makes this the human player.
        isCpu = gameObject.name == "Cpu";
        skin = new SkinManager();
    }

    public void StopRotate()
    {
        rootShoe.transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Tilts the shoe with the move direction, with the sign mirrored between fields. For example,
    /// moving Left gives -10 on the Left field but +10 on the Right field. Any direction other than
    /// Left or Right resets the tilt to zero. The Left field writes local angles and the Right
    /// field writes world angles.
    /// </summary>
    public void RotateShoe(EnumsManager.FieldPlay field, EnumsManager.MoveDirection dir)
    {
        switch (field) {
            case EnumsManager.FieldPlay.Left:
                if (dir == EnumsManager.MoveDirection.Left) {
                    if (rootShoe.transform.rotation.z > shoe.maxShoeTurn) {
                        return;
                    }
                    rootShoe.transform.localEulerAngles = m_EulerAngel * -1f;
                }
                else if (dir == EnumsManager.MoveDirection.Right) {
                    if (rootShoe.transform.rotation.z > shoe.maxShoeTurn) {
                        return;
                    }
                    rootShoe.transform.localEulerAngles = m_EulerAngel;
                }
                else {
                    StopRotate();
                }
                break;
            case EnumsManager.FieldPlay.Right:
                if (dir == EnumsManager.MoveDirection.Left) {
                    if (rootShoe.transform.rotation.z > shoe.maxShoeTurn) {
                        return;
                    }
                    rootShoe.transform.eulerAngles = m_EulerAngel;
                }
                else if (dir == EnumsManager.MoveDirection.Right) {
                    if (rootShoe.transform.rotation.z > shoe.maxShoeTurn) {
                        return;
                    }
                    rootShoe.transform.eulerAngles = m_EulerAngel * -1f;
                }
                else {
                    StopRotate();
                }
                break;
        }
    }

    public virtual void Init(EnumsManager.FieldPlay field)
    {
        if (isCpu) {
            HeadData headFace = skin.GetHeadByIndex(Singleton<GameController>.s_Instance.cpuHeadIndex);
            head.SetInfo(headFace, field);

            ShoeData shoeData = skin.GetShoeByIndex(Singleton<GameController>.s_Instance.cpuShoeIndex);
            shoe.SetInfo(shoeData.Shoe, shoeData.Effect, field);

            // CPU hats and glasses are shown whether or not they are unlocked; a null lookup
            // leaves the renderer's current sprite.
            HatData hatData = skin.GetHatByIndex(Singleton<GameController>.s_Instance.cpuHatIndex);
            if (hatData != null) {
                hat.sprite = hatData.Hat;
            }

            GlassData glassData = skin.GetGlassByIndex(Singleton<GameController>.s_Instance.cpuGlassIndex);
            if (glassData != null) {
                glass.sprite = glassData.Glass;
            }

            // The left-field character is mirrored by negating the current x scale, so each call
            // flips it relative to whatever scale it already has.
            if (field == EnumsManager.FieldPlay.Left) {
                transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
            }
        }
        else {
            // The human player passes -1 instead of a stored index, leaving the choice to
            // SkinManager.
            HeadData headFace = skin.GetHeadByIndex(-1);
            head.SetInfo(headFace, field);

            ShoeData shoeData = skin.GetShoeByIndex(-1);
            shoe.SetInfo(shoeData.Shoe, shoeData.Effect, field);

            HatData hatData = skin.GetHatByIndex(-1);
            // Unlike the CPU branch, the hat is applied only if unlocked; otherwise the renderer
            // keeps its current sprite.
            if (hatData != null && hatData.IsUnlocked) {
                hat.sprite = hatData.Hat;
            }

            GlassData glassData = skin.GetGlassByIndex(-1);
            if (glassData != null && glassData.IsUnlocked) {
                glass.sprite = glassData.Glass;
            }

            if (field == EnumsManager.FieldPlay.Left) {
                transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
            }
        }
    }

    public void PlayAnim(TypeAnimCharacter animType)
    {
        // Plays the state named like the enum value on layer 0, starting at normalized time 0.2
        // (20% in) rather than from the beginning.
        myAnim.Play(animType.ToString(), 0, 0.2f);
    }

    public bool CheckIsRunAnim(TypeAnimCharacter animType)
    {
        // True only while layer 0's current state has the enum's name; during a transition this
        // reports the state being left.
        return myAnim.GetCurrentAnimatorStateInfo(0).IsName(animType.ToString());
    }
    public void StopAnim(TypeAnimCharacter animType)
    {
    }

}
