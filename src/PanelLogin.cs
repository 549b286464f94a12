/*
 * Login screen that waits for the loading bar. On LoadingDone it hides the loading panel, then
 * either shows the name-and-avatar form on the first entry or closes. Submitting sends the typed
 * name and chosen avatar index to the account service and hides this object. The submit listener
 * is added in OnEnable and removed in OnDisable, so repeated enables do not attach it twice.
 */
using UnityEngine;
using UnityEngine.UI;
using ObserverFramework;

public class PanelLogin : ChangeDisplayInfo
{
    #region VARIABLES
    public GameObject panelLoading;

    public GameObject panelLogin;

    public Button btnSubmit;

    bool m_IsFirstTimeEnterGame;
    #endregion

    #region OVERRIDE
    public override void Start()
    {
        base.Start();
        // This panel must be alive when LoadingDone is posted, or the form is never shown.
        this.RegisterListener(EventID.LoadingDone, OnLoadingDone);
    }

    private void OnDestroy()
    {
        if (EventDispatcher.HasInstance())
        {
            EventDispatcher.Instance.RemoveListener(EventID.LoadingDone, OnLoadingDone);
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        btnSubmit.onClick.AddListener(SubmitPlayerInfo);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        btnSubmit.onClick.RemoveListener(SubmitPlayerInfo);
    }

    public void SubmitPlayerInfo()
    {
        // A failed name change is reported through ShowPopupChangeDisplayNameFail; the avatar
        // update is sent without waiting for the name result.
        Singleton<PlayFabController>.s_Instance.SetPlayerDisplayInfo(inputName.text, null, ShowPopupChangeDisplayNameFail);
        Singleton<PlayFabController>.s_Instance.UpdateUserData(indexAvatar);
        // Hides immediately, without waiting for either request.
        this.gameObject.SetActive(false);
    }

    void ShowPopupChangeDisplayNameFail()
    {

    }

    public override void ClosePanel()
    {
        base.ClosePanel();       
    }
    #endregion

    #region REQUIRE FUNCTIONS
    /// <summary>
    /// Without the saved flag m_IsFirstTimeEnterGame stays false and the panel closes; when true,
    /// the form shows once and the flag is cleared.
    /// </summary>
    void OnLoadingDone(object param = null)
    {
        // The cast assumes the event carries a bool, as the loading bar sends true.
        bool isLoadingDone = (bool)param;

        panelLoading.SetActive(false);

        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("FirstTimeEnterGame"))
        {
            m_IsFirstTimeEnterGame = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("FirstTimeEnterGame");
        }

        if (m_IsFirstTimeEnterGame)
        {
            // Form visibility follows the param, so a false payload keeps the form hidden while
            // the flag is still cleared below.
            panelLogin.SetActive(isLoadingDone);
            // Cleared once the form has been handled, so later launches go straight to ClosePanel.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("FirstTimeEnterGame", false);
        }
        else
        {
            this.ClosePanel();
        }
    }
    #endregion
}
