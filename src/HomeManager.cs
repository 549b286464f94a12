/*
 * Runs the home screen. Start logs the screen, subscribes to ChooseLevel and InMainMenu through
 * the event dispatcher, restores music volume, loops background music, wires the menu buttons and
 * opens the login panel while LoadSceneManager's isLogin flag is unset. Button handlers log
 * analytics and open UIController panels; InMainMenu events route a PanelID to the shop,
 * tournament or purchase panel, and ChooseLevel events highlight a level button and pass the level
 * to TournamentController. OnDestroy removes both listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using ObserverFramework;
using Plugin;
using System;

[System.Serializable]
public class ButtonStatus
{
    public Sprite btnNormal;
    public Sprite btnClicked;
}

public class HomeManager : MonoBehaviour
{
    #region Public variables
    public UIController panelHome;
    public UIController panelSetting;
    public UIController panelInfo;
    public UIController panelChooseLevel;
    public UIController panelChooseCharacter;
    public UIController panelTournament;
    public UIController panelLogin;
    public UIController panelLeaderboard;
    public UIController panelShop;

    public Button btnPlayOneMatch;
    public Button btnPlayTournament;
    public Button btnSetting;
    public Button btnShop;
    public Button btnMoreGame;
    public Button btnLeaderboard;

    public Button[] btnsLevel;

    public ButtonStatus btnStatus;
    #endregion

    #region Private variables

    #endregion

    #region Unity lifecycle

    private void OnDestroy()
    {
        // Removal is skipped when EventDispatcher.HasInstance is false, so destroying this screen
        // does not reach for a dispatcher that is absent.
        if (EventDispatcher.HasInstance())
        {
            EventDispatcher.Instance.RemoveListener(EventID.ChooseLevel, ButtonChooseLevel);
            EventDispatcher.Instance.RemoveListener(EventID.InMainMenu, OpenPanel);
        }
    }

    //use this for initialization
    void Start()
    {
        GoogleAnalyticsControl.s_Instance.LogAnalyticScreen(AnalyticsScreen.Screen_Home);

        ReceiveEvents();

        // The stored StateMusic flag defaults to true, so a first run has music on.
        SoundManager.s_Instance.SetMusicVolume(ObscuredPrefs.GetBool("StateMusic", true));
        SoundManager.s_Instance.PlaySound(SoundType.BG, true);
        RegisterButtonEvents();

        if (panelChooseCharacter != null)
        {
            // The character panel's OK button leads to ButtonChooseCharacter, which moves on to
            // level selection.
            panelChooseCharacter.GetComponent<PanelChooseCharacter>().btnOK.onClick.AddListener(() =>
            {
                ButtonChooseCharacter();
            });
        }

        // Setting isLogin right after opening keeps the login panel from reopening on later Starts
        // while the flag stays set.
        if (!LoadSceneManager.s_Instance.isLogin)
        {
            panelLogin.OpenPanel();
            LoadSceneManager.s_Instance.isLogin = true;
        }

        CheckAndSaveFirstTimeEnterGame();
    }

    #endregion

    #region Event functions

    private void CheckAndSaveFirstTimeEnterGame()
    {
        // The key's presence, not its value, marks a return visit, so the first-launch event is
        // logged once per stored preferences.
        if (!ObscuredPrefs.HasKey("FirstTimeEnterGame"))
        {
            GoogleAnalyticsControl.s_Instance.LogAnalyticString(AnalyticsType.Other, "FirstTimeEnterGame", 1);
            ObscuredPrefs.SetBool("FirstTimeEnterGame", true);
        }
    }

    private void ButtonPlayOneMatch()
    {
        GoogleAnalyticsControl.s_Instance.LogAnalyticString(AnalyticsType.ClickButton, "PlayOneMatch", 1);
        GoogleAnalyticsControl.s_Instance.LogAnalyticScreen(AnalyticsScreen.Screen_SelectMode);
        GoogleAnalyticsControl.s_Instance.LogAnalyticString(AnalyticsType.ShowPanel, "ChooseLevel", 1);

        int elementSelected = GameConfig.GetDataElementSelected(ElementType.Character);

        // Character choice is shown only on a first play: once FirstChooseCharacter is saved or a
        // non-zero character is selected, play goes straight to level selection.
        if (ObscuredPrefs.HasKey("FirstChooseCharacter") || elementSelected != 0)
        {
            panelChooseLevel.OpenPanel();
        }
        else
        {
            panelChooseCharacter.OpenPanel();
        }
    }

    public void ButtonPlayTournament()
    {
        GoogleAnalyticsControl.s_Instance.LogAnalyticString(AnalyticsType.ClickButton, "PlayTournament", 1);
        GoogleAnalyticsControl.s_Instance.LogAnalyticScreen(AnalyticsScreen.Screen_Tournament);

        TSingleton<TournamentController>.Instance.LoadDataTournament();
        panelTournament.OpenPanel();
    }

    /// <summary>
    /// Handles InMainMenu events; param must be a boxed PanelID, and IDs other than Shop,
    /// Tournament and IAP are ignored.
    /// </summary>
    void OpenPanel(object param = null)
    {
        PanelID idPanel = (PanelID)param;
        switch (idPanel)
        {
            case PanelID.Shop:
                ButtonShop();
                break;

            case PanelID.Tournament:

                ButtonPlayTournament();
                break;

            case PanelID.IAP:
                OpenIAP();
                break;
        }
    }

    void ButtonSetting()
    {
        GoogleAnalyticsControl.s_Instance.LogAnalyticString(AnalyticsType.ClickButton, "Setting", 1);
        GoogleAnalyticsControl.s_Instance.LogAnalyticString(AnalyticsType.ShowPanel, "Setting", 1);
        panelSetting.OpenPanel();
    }

    void OpenIAP()
    {
        PanelIAPController.s_Instance.OpenPanelIAP();
    }

    void ButtonShop()
    {
        GoogleAnalyticsControl.s_Instance.LogAnalyticString(AnalyticsType.ClickButton, "Shop", 1);
        ManagerAds.s_Instance.HideBanner();
        panelShop.OpenPanel();
    }

    void ButtonMoreGame()
    {
        GoogleAnalyticsControl.s_Instance.LogAnalyticString(AnalyticsType.ClickButton, "MoreGame", 1);
        SoundManager.s_Instance.PlayOnShoot(SoundType.MenuTap);
        Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
    }

    void ButtonLeaderboard()
    {
        GoogleAnalyticsControl.s_Instance.LogAnalyticString(AnalyticsType.ClickButton, "Leaderboard", 1);
        GoogleAnalyticsControl.s_Instance.LogAnalyticString(AnalyticsType.ShowPanel, "Leaderboard", 1);

        panelLeaderboard.OpenPanel();
    }

    void ButtonInfo()
    {
        GoogleAnalyticsControl.s_Instance.LogAnalyticString(AnalyticsType.ClickButton, "Info", 1);
        GoogleAnalyticsControl.s_Instance.LogAnalyticString(AnalyticsType.ShowPanel, "Info", 1);

        panelInfo.OpenPanel();
    }

    void ButtonChooseLevel(object param = null)
    {
        // init button choose level
        for (int i = 0; i < btnsLevel.Length; i++)
        {
            btnsLevel[i].image.sprite = btnStatus.btnNormal;
        }

        // update button choose level
        if (param != null)
        {
            int level = (int)param;
            // Levels 3 and above map to 2, so param 3 highlights btnsLevel[2] and logs
            // ChooseLevel2; btnsLevel needs an entry for each level that can arrive.
            if (level >= 3) level = 2; //Not use level legend
            SoundManager.s_Instance.PlayOnShoot(SoundType.MenuTap);
            btnsLevel[level].image.sprite = btnStatus.btnClicked;
            GoogleAnalyticsControl.s_Instance.LogAnalyticString(AnalyticsType.ModePlayDifferent, "ChooseLevel" + level, 1);

            TSingleton<TournamentController>.Instance.SetLevelCPUData(level);
        }
    }

    void ButtonChooseCharacter()
    {
        panelChooseLevel.OpenPanel();
        panelChooseCharacter.gameObject.SetActive(false);

        // Marks the character as chosen so later ButtonPlayOneMatch calls skip the character
        // panel.
        ObscuredPrefs.SetBool("FirstChooseCharacter", true);
    }
    #endregion

    #region Private Functions

    private void ReceiveEvents()
    {
        // Each subscription here must be matched by a removal in OnDestroy.
        this.RegisterListener(EventID.ChooseLevel, ButtonChooseLevel);
        this.RegisterListener(EventID.InMainMenu, OpenPanel);
    }

    private void RegisterButtonEvents()
    {
        // Each button is optional; an unassigned one is skipped rather than wired.
        if (btnLeaderboard != null)
            btnLeaderboard.onClick.AddListener(ButtonLeaderboard);

        if (btnPlayOneMatch != null)
            btnPlayOneMatch.onClick.AddListener(ButtonPlayOneMatch);
        if (btnPlayTournament != null)
            btnPlayTournament.onClick.AddListener(ButtonPlayTournament);
        if (btnSetting != null)
            btnSetting.onClick.AddListener(ButtonSetting);
        if (btnShop != null)
            btnShop.onClick.AddListener(ButtonShop);
        if (btnMoreGame != null)
            btnMoreGame.onClick.AddListener(ButtonMoreGame);
    }
    #endregion
}
