using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tab of a tab bar: its background takes the sprite given and its caption the on or off state.
/// </summary>
public class UITabButton : MonoBehaviour
{
    public Image imageTab;

    public TextInTabButton textInTab;

    public void ChangeTab(Sprite background, bool isOn)
    {
        if (imageTab != null)
        {
            imageTab.sprite = background;
        }

        if (textInTab != null && textInTab.imgText != null && textInTab.textState != null)
        {
            textInTab.imgText.sprite = isOn ? textInTab.textState.stateOn : textInTab.textState.stateOff;
        }
    }
}
