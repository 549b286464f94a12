/*
 * Share button that plays the tap sound and asks FacebookManager to share a screenshot.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelShare : UIController
{
    public Button buttonShare;

    void Start()
    {
        if (buttonShare != null)
        {
            buttonShare.onClick.AddListener(ShareFacebook);
        }
    }

    void ShareFacebook()
    {
        Singleton<SoundManager>.s_Instance.PlaySound(SoundType.MenuTap,true);

        FacebookManager.Instance.ShareScreenshot();
    }
}
