using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Avatar picker: one ItemChangeAvatar per avatar of DataCommon.listAvatar, copied from itemAvatar
/// into content; a tap on an item posts ChooseAvatar with its index.
/// </summary>
public class UIPanelChooseAvatar : UIController
{
    public ItemChangeAvatar itemAvatar;

    public Transform content;

    public List<ItemChangeAvatar> listIconAvatar = new List<ItemChangeAvatar>();

    /// <summary>
    /// Builds the missing items and refreshes every item, so calling it again adds nothing.
    /// </summary>
    public virtual void Init()
    {
        Sprite[] avatars = DataCommon.Instance.listAvatar;
        if (avatars == null || itemAvatar == null)
        {
            return;
        }

        for (int i = 0; i < avatars.Length; i++)
        {
            ItemChangeAvatar item;
            if (i < listIconAvatar.Count)
            {
                item = listIconAvatar[i];
            }
            else
            {
                item = Instantiate<ItemChangeAvatar>(itemAvatar, Vector3.zero, Quaternion.identity);
                item.transform.SetParent(content);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                // Named by index so a host or test can tap a given avatar.
                item.gameObject.name = "Avatar" + i;
                listIconAvatar.Add(item);
            }

            item.id = i;
            item.avatar.sprite = avatars[i];
            item.effect.SetActive(false);
            item.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Highlights the avatar whose index is the param (an int); PanelShowAvatar does it.
    /// </summary>
    public virtual void SetIndexSelected(object param = null)
    {
    }
}
