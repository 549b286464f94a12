/*
 * Shows a character's head and face sprites from HeadData and briefly swaps in a kick expression.
 * SetInfo must run before ChangeFace. ChangeFace is a coroutine that shows the kick face for 0.5
 * seconds, then restores the normal one.
 */
using System.Collections;
using UnityEngine;

public class Head : MonoBehaviour
{
    public const string PARAM_HEAD = "Bounce";
    public const float  LIMIT_RANDOM = 10.0f;
    public const float  LIMIT_ANGLE = 15f;

    public int      fieldPlay;

    public SpriteRenderer head;
    public SpriteRenderer face;

    private HeadData m_Head;

    public IEnumerator  ChangeFace()
    {
        face.sprite = m_Head.Face.KickEmotion;
        yield return new WaitForSeconds(0.5f);
        face.sprite = m_Head.Face.NormalEmotion;
    }

    public void     SetInfo(HeadData headface,EnumsManager.FieldPlay field)
    {
        // The field is stored as its enum's integer value.
        fieldPlay = (int)field;
        m_Head = headface;
        head.sprite = headface.Head;
        face.sprite = headface.Face.NormalEmotion;
    }
}
