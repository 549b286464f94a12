/*
 * Rate prompt with two optional buttons. One opens the store page. The other shows an interstitial
 * ad if the ad manager exists, requests the next ad, and closes the prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelRateGame : UIController
{
    public Button buttonRateUs;

    public Button buttonCancel;

    #region OVERRIDE
    // Use this for initialization
    void Start()
    {
        if (buttonRateUs != null)
        {
            buttonRateUs.onClick.AddListener(RateUs);
        }

        if (buttonCancel != null)
        {
            buttonCancel.onClick.AddListener(Cancel);
        }
    }
    #endregion

    #region REQUIRE FUNCTIONS
    void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.welravex.superstarheadsoccer");
    }

    void Cancel()
    {
        // Uses Unity's implicit bool check; when the ad manager is missing, the prompt still
        // closes.
        if (Singleton<Plugin.ManagerAds>.s_Instance)
        {
            Singleton<Plugin.ManagerAds>.s_Instance.ShowInterstitial();
            // Requested right after showing, so that another ad is loading for the next time.
            Singleton<Plugin.ManagerAds>.s_Instance.RequestInterstitial();
        }
        ClosePanel();
    }
    #endregion
}
