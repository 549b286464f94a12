/*
 * Runs one match scene. On Start it reads the saved game mode, picks each side's field, gives the
 * CPU skins that differ from the player's, plays random background music and spawns the current
 * stadium. Match state moves through the EventDispatcher: ChangeGameState events set gameState,
 * WaitNewSet events flip isWaitNewSet, and the chosen fields are posted to other listeners. Each
 * frame FinishMatch waits for both isGameFinish and isGameStart and for a result from GamePlayUI,
 * then ends the match once by clearing isGameStart. The other public methods serve UI buttons and
 * goal effects.
 */
using DG.Tweening;
using ObserverFramework;
using Plugin;
using UnityEngine;

public class GameController : Singleton<GameController>
{
    public EnumsManager.FieldPlay playerField, cpuField;
    [SerializeField]
    private int m_RandomField;
    public GameMode gameModeCurrent;
    public CPUData cpuData = new CPUData(0, string.Empty);
    public bool isGameStart, isGameFinish, isWaitNewSet, isSetFieldDone;
    public int cpuHeadIndex, cpuShoeIndex, cpuHatIndex, cpuGlassIndex, rewardCoin;
    public bool checkGoal;
    public GameState gameState;
    public GoalPos goalLeft, goalRight;
    private void OnDestroy()
    {
        // Listeners are removed only while a dispatcher instance exists.
        if (EventDispatcher.HasInstance())
        {
            EventDispatcher.Instance.RemoveListener(EventID.WaitNewSet, IsNewSet);
            EventDispatcher.Instance.RemoveListener(EventID.ChangeGameState, ChangeGameState);
        }
    }
    void Start()
    {
        this.RegisterListener(EventID.ChangeGameState, ChangeGameState);
        this.RegisterListener(EventID.WaitNewSet, IsNewSet);
        // SetUpGameMode must run before SetFieldPlay, because the field choice depends on
        // gameModeCurrent.
        SetUpGameMode();
        Singleton<GoogleAnalyticsControl>.Instance.LogAnalyticScreen(AnalyticsScreen.Screen_Game);
        Singleton<ManagerAds>.Instance.HideBanner();
        Singleton<ManagerAds>.Instance.RequestInterstitial();
        Singleton<SoundManager>.Instance.SetMusicVolume(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("StateMusic"));
        SetFieldPlay();
        SetSkinCPU();
        // The int overload of Random.Range excludes the upper bound, so the music is one of BG_Game1
        // to BG_Game4.
        SoundType soundRandom = (SoundType)Random.Range((int)SoundType.BG_Game1, (int)SoundType.BG_Game4 + 1);
        Singleton<SoundManager>.Instance.PlaySound(soundRandom, true);
        ChangeBackground();
        // The match is not live until something sets isGameStart again, so FinishMatch does
        // nothing until then.
        isGameStart = false;
    }
    void SetUpGameMode()
    {
        gameModeCurrent = (GameMode)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("GameMode");
    }
    void SetSkinCPU()
    {
        RandomCPUHead();
        RandomCPUShoe();
        RandomCPUHat();
        RandomCPUGlass();
    }
    void RandomCPUHead()
    {
        // The int Range excludes 10, so the head is 0 to 9. If it matches the player's current
        // head, the method calls itself to reroll. Every attempt, including rejected ones, is
        // logged to analytics.
        cpuHeadIndex = UnityEngine.Random.Range(0, 10);
        HeadSkinManager headSkin = DataCommon.Instance.GetSkinByType<HeadSkinManager>();
        Singleton<GoogleAnalyticsControl>.Instance.LogAnalyticString(AnalyticsType.AIRandomSelect, cpuHeadIndex.ToString(), 1);
        if (cpuHeadIndex == headSkin.CurrentIndex)
        {
            RandomCPUHead();
        }
        // Saved CPU data is used when the stored string parses to an object. Otherwise only the
        // avatar is randomised, over the whole avatar list. The name always comes from the chosen
        // head skin.
        CPUData cpuDataTemp = JsonUtility.FromJson<CPUData>(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("DataCPU"));
        if (cpuDataTemp != null)
        {
            cpuData = cpuDataTemp;
        }
        else
        {
            cpuData.idAvatarCPU = Random.Range(0, DataCommon.Instance.listAvatar.Length);
        }
        cpuData.nameCPU = headSkin.GetData(cpuHeadIndex).Name;
    }
    void RandomCPUShoe()
    {
        // Shoes are drawn from 0 to 8 and rerolled while they equal the player's current shoe.
        cpuShoeIndex = UnityEngine.Random.Range(0, 9);
        if (cpuShoeIndex == DataCommon.Instance.GetSkinByType<ShoeSkinManager>().CurrentIndex)
        {
            RandomCPUShoe();
        }
    }
    void RandomCPUHat()
    {
        // Hat and glasses are drawn over the full length of their skin lists and rerolled while
        // they equal the player's pick.
        cpuHatIndex = UnityEngine.Random.Range(0, DataCommon.Instance.GetSkinByType<HatSkinManager>().Length);
        if (cpuHatIndex == DataCommon.Instance.GetSkinByType<HatSkinManager>().CurrentIndex)
        {
            RandomCPUHat();
        }
    }
    void RandomCPUGlass()
    {
        cpuGlassIndex = UnityEngine.Random.Range(0, DataCommon.Instance.GetSkinByType<GlassSkinManager>().Length);
        if (cpuGlassIndex == DataCommon.Instance.GetSkinByType<GlassSkinManager>().CurrentIndex)
        {
            RandomCPUGlass();
        }
    }
    void Update()
    {
        FinishMatch();
    }
    void ChangeBackground()
    {
        GameObject go = DataCommon.Instance.GetSkinByType<StadiumManager>().CurrentData().Stadium;
        GameObject goOpject = Instantiate(go);
        goOpject.SetActive(true);
    }
    public void Goal()
    {
        checkGoal = true;
        Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.GoalLanded);
        Singleton<GamePlayUI>.Instance.panelsGamePlay.panelEffect.OpenPanel();
    }
    private void FinishMatch()
    {
        if (isGameFinish && isGameStart)
        {
            // Clearing isGameStart below makes this block run only once per match. Pause also
            // clears the flag, so the finish check is held while paused.
            if (Singleton<GamePlayUI>.Instance.CheckWinLose() == true)
            {
                this.PostEvent(EventID.ChangeGameState, GameState.Finish);
                Singleton<AdsController>.Instance.ShowInterstitialCount();
                Singleton<GamePlayUI>.Instance.ShowPanelGameOver();
                isGameStart = false;
                Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.GameIsFinshedWistle);
            }
        }
    }
    public void ButtonPlayAgain()
    {
        Singleton<GoogleAnalyticsControl>.Instance.LogAnalyticString(AnalyticsType.ClickButton, "PlayAgain", 1);
        // Time.timeScale is global and persists across scene loads, so it is reset to 1 before
        // reloading.
        Time.timeScale = 1f;
        Singleton<LoadSceneManager>.Instance.LoadScene(SceneEnum.Game);
    }
    public void ButtonHome()
    {
        Singleton<GoogleAnalyticsControl>.Instance.LogAnalyticString(AnalyticsType.ClickButton, "Home", 1);
        Time.timeScale = 1f;
        Singleton<SoundManager>.Instance.ResumeMusic();
        Singleton<ManagerAds>.Instance.ShowBanner();
        Singleton<LoadSceneManager>.Instance.LoadScene(SceneEnum.Home);
    }
    public void ButtonShop()
    {
        Singleton<GoogleAnalyticsControl>.Instance.LogAnalyticString(AnalyticsType.ClickButton, "Shop", 1);
        // The Shop panel is requested from the callback, only after the Home scene has loaded.
        Singleton<LoadSceneManager>.Instance.LoadScene(SceneEnum.Home, () =>
        {
            this.PostEvent(EventID.InMainMenu, PanelID.Shop);
        });
    }
    public void ButtonShare()
    {
        Singleton<GoogleAnalyticsControl>.Instance.LogAnalyticString(AnalyticsType.ClickButton, "ShareFacebook", 1);
        FacebookManager.Instance.ShareScreenshot();
    }
    public void Pause()
    {
        // Pausing is ignored unless the last ChangeGameState event set Start.
        if (gameState != GameState.Start)
            return;
        Singleton<GoogleAnalyticsControl>.Instance.LogAnalyticString(AnalyticsType.ClickButton, "Pause", 1);
        Singleton<GoogleAnalyticsControl>.Instance.LogAnalyticString(AnalyticsType.ShowPanel, "Pause", 1);
        isGameStart = false;
        Singleton<GamePlayUI>.Instance.panelsGamePlay.panelPause.OpenPanel();
    }
    public void ButtonResume()
    {
        Singleton<GoogleAnalyticsControl>.Instance.LogAnalyticString(AnalyticsType.ClickButton, "Resume", 1);
        Time.timeScale = 1f;
        Singleton<SoundManager>.Instance.ResumeMusic();
        isGameStart = true;
        Singleton<GamePlayUI>.Instance.panelsGamePlay.panelPause.ClosePanel();
    }
    public void GetPlayerField(EnumsManager.FieldPlay field)
    {
        playerField = field;
    }
    public void SetFieldPlay()
    {
        if (gameModeCurrent == GameMode.Friendly)
        {
            // The int Range returns 0 or 1. Other modes use the side saved in prefs.
            m_RandomField = UnityEngine.Random.Range(0, 2);
        }
        else
        {
            m_RandomField = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("PlayerField");
        }

        playerField = (EnumsManager.FieldPlay)m_RandomField;
        // The CPU takes the other side. For example, a player on 0 puts the CPU on 1.
        cpuField = (EnumsManager.FieldPlay)(1 - m_RandomField);
        this.PostEvent(EventID.GetPlayerField, playerField);
        this.PostEvent(EventID.GetCPUField, cpuField);
        isSetFieldDone = true;
    }
    public void IsNewSet(object param = null)
    {
        // Each WaitNewSet event flips the flag, so events must arrive in pairs for it to return to
        // its earlier value.
        isWaitNewSet = !isWaitNewSet;
    }

    public Vector3 GetPositionGoalOpps(EnumsManager.FieldPlay field)
    {
        // A player on the left attacks the right goal, and any other field gets the left goal.
        if (field == EnumsManager.FieldPlay.Left)
            return goalRight.transform.position;
        return goalLeft.transform.position;
    }
    void ChangeGameState(object param = null)
    {
        // Unboxing requires param to be a boxed GameState. Null or any other type throws.
        GameState state = (GameState)param;
        gameState = state;
        if (state == GameState.Start)
        {
            Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.FX_WhistleStartGame);
        }
    }
    public void ShakeGoal(EnumsManager.FieldPlay field)
    {
        switch (field)
        {
            case EnumsManager.FieldPlay.Left:
                // In DOTween's arguments this shakes for 1 second with strength 5, vibrato 10 and
                // randomness 90. Fields other than Left and Right do nothing.
                goalLeft.transform.DOShakeRotation(1f, 5f, 10, 90);
                break;
            case EnumsManager.FieldPlay.Right:
                goalRight.transform.DOShakeRotation(1f, 5f, 10, 90);
                break;
        }
    }
}
