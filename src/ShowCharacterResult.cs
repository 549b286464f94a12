using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One side of the result screen: the character's head and face, name, avatar and goals.
/// </summary>
public class ShowCharacterResult : MonoBehaviour
{
    public Image head;
    public Image face;
    public Image avatar;
    public Text textName;
    public Text textScore;

    /// <summary>
    /// headIndex -1 is the player's own head; a winner shows the win face, others the normal one.
    /// </summary>
    public void SetData(int headIndex, string namePlayer, int idAvatar, int score, bool isWin)
    {
        HeadData headData = new SkinManager().GetHeadByIndex(headIndex);
        if (headData != null)
        {
            if (head != null) head.sprite = headData.Head;
            if (face != null && headData.Face != null)
                face.sprite = isWin ? headData.Face.WinEmotion : headData.Face.NormalEmotion;
        }

        Sprite[] avatars = DataCommon.Instance.listAvatar;
        if (avatar != null && avatars != null && idAvatar >= 0 && idAvatar < avatars.Length)
        {
            avatar.sprite = avatars[idAvatar];
        }

        if (textName != null) textName.text = namePlayer;
        if (textScore != null) textScore.text = score.ToString();
    }
}
