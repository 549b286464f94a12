using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tab of a tab bar: its background takes the sprite given.
/// </summary>
public class UITabButton : MonoBehaviour
{
    public Image imageTab;

    public void ChangeTab(Sprite background, bool isOn)
    {
        if (imageTab != null)
        {
            imageTab.sprite = background;
        }
    }
}
