/*
 * Drives the in-match HUD. Start loads the saved user data, skill choices and avatars, then waits
 * for the game controller to finish setting the field before filling in the player and CPU names
 * and portraits. During active play, Update counts the match clock down. When time runs out,
 * differing scores end the match, while a tie shows a golden-goal banner and play continues.
 * Ending the match reads the scores back from the score texts, picks the win, draw or lose image,
 * stores tournament scores, submits to the leaderboard and awards coins. Button and pointer events
 * are forwarded to the game controller or to the player's input control.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using ObserverFramework;
using UnityEngine.Advertisements;

/// <summary>
/// Groups the gameplay panels so they can be assigned together in the Inspector.
/// </summary>
[System.Serializable]
public class PanelsGamePlay{
    public GameObject panelButtonsController;
    public GameObject panelHUD;
    public UIController panelResult;
    public UIController panelPause;
    public UIController panelEffect;
    public UIController panelResultTournament;
    public UIController panelIntro;
    public UIController panelRateUs;
}
/// <summary>
/// Avatar and name widgets for one side. The player uses index playerSide and the CPU uses 1 -
/// playerSide.
/// </summary>
[System.Serializable]
public class InfoPlayer{
    public Image avatarPlayer;
    public Text textNamePlayer;
}
public class GamePlayUI : Singleton<GamePlayUI> {
    public InputControl inputControlPlayer; 
    /// <summary>
    /// Seconds remaining, starting at GameConfig.GAME_TIME. It goes below zero once the clock
    /// expires, and ActionEffectTime can raise it.
    /// </summary>
    private float m_TimeLeft;
    
    public PanelsGamePlay panelsGamePlay;

    public Image timeCountDown;
    public Image imageResult;

    /// <summary>
    /// These texts are the score record: GetResult parses them back into m_ValueScore. Index 0 is
    /// compared as the left side when rewards are calculated.
    /// </summary>
    public Text[] textScore = new Text[2];
    public Text timeText;
    public Text rewardText;
    public Text totalCoinText;

    public Sprite[] resultText;

    public RectTransform boardCoinTrans;
    public RectTransform rewardCoinTrans;
    public Transform psCoinAddTrans;

    public Button[] btnInResultpanel;
    #region display in common
    public InfoPlayer[] infoPlayer;
    private int m_CpuHeadIndex;
    private int m_RewardCoin;
    private ResultMatch resultMatch;
    private EnumsManager.FieldPlay m_PlayerField;

    private PlayFabUserData m_UserData;
    private CPUData m_CPUData;
    private Sprite[] m_Avatar;
    public bool isWin;
    #endregion
    #region local
    public ShowCharacterResult[] playerResult = new ShowCharacterResult[2];

    #endregion
    /// <summary>
    /// Filled in order by SetUpButtonSkill, so the saved choice list must not be longer than this
    /// array.
    /// </summary>
    public ButtonUseSkill[] groupButtonSkills = new ButtonUseSkill[3];
    private int[] m_ValueScore = new int[2];
    /// <summary>
    /// Right-side layout values, applied by ChangePostionBoardCoin when the player is not on the
    /// left.
    /// </summary>
    private Vector2 posBoardCoinRight = new Vector2(580, 78);
    private Vector2 posRewardCoinRight = new Vector2(-266, -9);
    private Vector2 posPsCoinAddRight = new Vector3(-191, 2, 0);
    private Vector3 rotPsCoinAddRight = new Vector3(0, 90, 0);
    private SkillManager m_SkillManager;
    public ListSkillChoosed skillData;
    private bool m_FinishGame;
    public Text txtTimeEffect;
    private Vector3 m_PositionTimeEffectText;

    private float m_WaitTime = 1;
    private float m_TimeAnim = 0.3f;
    public GameObject textGoldenGoal;
    /// <summary>
    /// Set when the golden-goal banner starts, so the banner plays only once.
    /// </summary>
    private bool m_ShowGoldenGoal;
    /// <summary>
    /// Finished matches since the last rate prompt, persisted under the CoutGameFinish key.
    /// </summary>
    private int m_CountFinish;

    /// <summary>
    /// The skill manager must be fetched before SetUpButtonSkill, which reads skill icons from it.
    /// </summary>
    void Start() {
        m_CountFinish = ObscuredPrefs.GetInt("CoutGameFinish", 0);
        m_SkillManager = Singleton<DataCommon>.s_Instance.GetSkinByType<SkillManager>();
        m_UserData = JsonUtility.FromJson<PlayFabUserData>(ObscuredPrefs.GetString("LOCAL_USER_DATA"));
        if (Singleton<DataCommon>.s_Instance.listAvatar != null){
            m_Avatar = Singleton<DataCommon>.s_Instance.listAvatar;
        }
        m_TimeLeft = GameConfig.GAME_TIME;
        timeText.text = m_TimeLeft+"";
        SetUpButtonSkill();
        panelsGamePlay.panelIntro.OpenPanel();
        Singleton<SoundManager>.s_Instance.PlayOnShoot(SoundType.FX_LightingStartGame);
        StartCoroutine(WaitForGetData(m_WaitTime));
    }
    
    /// <summary>
    /// Polls once per frame until the field is set. playerField, cpuHeadIndex and cpuData are only
    /// read after that point.
    /// </summary>
    IEnumerator WaitForGetData(float waitTime){
        while (!Singleton <GameController>.s_Instance.isSetFieldDone){
            yield return null;
        }
        GetDataInit();
        SetNameCharacter(); 
    }
    /// <summary>
    /// Elapsed seconds. With a game time of 90 and 30 seconds left, this returns 60.
    /// </summary>
    public float GetTimePLayed(){
        return GameConfig.GAME_TIME - m_TimeLeft;
    }
    void GetDataInit(){
        m_PlayerField   = Singleton<GameController>.s_Instance.playerField;
        m_CpuHeadIndex  = Singleton<GameController>.s_Instance.cpuHeadIndex;
    }
    /// <summary>
    /// An empty user name is replaced with Player in the cached user data too, so the result panel
    /// later shows the same name.
    /// </summary>
    void SetNameCharacter() {
        int playerSide = (int)m_PlayerField;
        if (infoPlayer != null){
            infoPlayer[playerSide].avatarPlayer.sprite = m_Avatar[m_UserData.userPublisherData.idAvatar];
            if (m_UserData.userName.Equals(string.Empty)){
                m_UserData.userName = "Player";
                infoPlayer[playerSide].textNamePlayer.text = m_UserData.userName;
            }
            else{
                infoPlayer[playerSide].textNamePlayer.text = m_UserData.userName;
            }
            m_CPUData = Singleton<GameController>.s_Instance.cpuData;
            infoPlayer[1-playerSide].avatarPlayer.sprite= m_Avatar[m_CPUData.idAvatarCPU]; 
            infoPlayer[1-playerSide].textNamePlayer.text = m_CPUData.nameCPU;
        }
    }
    /// <summary>
    /// Both texts must hold integers, otherwise int.Parse throws.
    /// </summary>
    void GetResult() {
        for (int i = 0; i < textScore.Length; i++) {
            m_ValueScore[i] = int.Parse(textScore[i].text);
        }
    }
    /// <summary>
    /// On a draw isWin stays false, so the player's result entry receives false and the CPU's entry
    /// receives true.
    /// </summary>
    void SetPanelResult(){

        GetResult();
        int playerSide = (int)m_PlayerField;
        if (Singleton<GameController>.s_Instance.gameModeCurrent == GameMode.Tournament){
            ObscuredPrefs.SetInt("ScorePlayer", m_ValueScore[playerSide]);
            ObscuredPrefs.SetInt("ScoreCPU", m_ValueScore[1 - playerSide]);
        }
        if (m_ValueScore[playerSide] == m_ValueScore[1 - playerSide]) {
            imageResult.sprite = resultText[(int)ResultMatch.Draw];
        }
        else if (m_ValueScore[playerSide] > m_ValueScore[1 - playerSide]) {
            imageResult.sprite = resultText[(int)ResultMatch.Win];
            isWin = true;
        }
        else {
            imageResult.sprite = resultText[(int)ResultMatch.Lose];
        }
        
        playerResult[playerSide].SetData(-1, m_UserData.userName, m_UserData.userPublisherData.idAvatar, m_ValueScore[playerSide],isWin);
        m_CPUData = Singleton<GameController>.s_Instance.cpuData;
        playerResult[1 - playerSide].SetData(m_CpuHeadIndex, m_CPUData.nameCPU, m_CPUData.idAvatarCPU, m_ValueScore[1 - playerSide],!isWin);
        int levelBot = ObscuredPrefs.GetInt("LevelBot", 0);
        // Every three bot levels count as one player level. For example, LevelBot 7 gives 7 / 3 =
        // 2, so level 3 is submitted.
        int levelWin = levelBot / 3;
        int levelPlayer = levelWin + 1;
        Singleton<PlayFabController>.s_Instance.SubmitLeaderboard(isWin, levelPlayer, (int)Singleton<GameController>.s_Instance.gameModeCurrent);
    }
    /// <summary>
    /// The reward is stored on the game controller before it is shown and added to the coin total.
    /// It relies on m_ValueScore having been filled by SetPanelResult.
    /// </summary>
    public void ShowRewardCoin(){
        Singleton<GameController>.s_Instance.rewardCoin = CalculateRewardScore();
        m_RewardCoin = Singleton<GameController>.s_Instance.rewardCoin;
        rewardText.text = ("+" + m_RewardCoin);
        Singleton<LoadSceneManager>.s_Instance.AddSubCoin(m_RewardCoin);
    }
    /// <summary>
    /// A win scales with bot level and goal margin. For example, LevelBot 2, a left-side player
    /// winning 3-1 and an OFFSET_COIN of 10 give 3 * 2 * 10 = 60. The right-side branch negates the
    /// negative difference so the result stays positive. Draws and losses get the flat REWARD_COIN.
    /// </summary>
    int CalculateRewardScore(){
        int levelBot    = ObscuredPrefs.GetInt("LevelBot", 0);
        int result      = 0;
        if (m_PlayerField == EnumsManager.FieldPlay.Left && (m_ValueScore[0] > m_ValueScore[1])){
            result = (levelBot + 1) * (m_ValueScore[0] - m_ValueScore[1]) * (int)GameConfig.OFFSET_COIN;
        }
        else if (m_PlayerField == EnumsManager.FieldPlay.Right && (m_ValueScore[0] < m_ValueScore[1])){
            result = -(levelBot + 1) * (m_ValueScore[0] - m_ValueScore[1]) * (int)GameConfig.OFFSET_COIN;
        }
        else{
            result = (int)GameConfig.REWARD_COIN;
        }
        Singleton <GoogleAnalyticsControl>.s_Instance.LogAnalyticString(AnalyticsType.CoinCollectMatch,result+"",1);
        return result;
    }
    void ShowTotalCoin(){
        int totalCoin = Singleton<LoadSceneManager>.s_Instance.LoadTotalCoin();
        totalCoinText.text = (totalCoin + "");
    }
    void ChangeBoardCoin() {
        bool isLeft = (m_PlayerField == EnumsManager.FieldPlay.Left);
        ChangePostionBoardCoin(isLeft);
    }
    /// <summary>
    /// Only the right side moves anything, so the left layout is whatever the scene defines.
    /// Calling with true does not restore it.
    /// </summary>
    public void ChangePostionBoardCoin(bool isLeft){
        if (!isLeft) {
            boardCoinTrans.anchoredPosition   = posBoardCoinRight;
            rewardCoinTrans.anchoredPosition  = posRewardCoinRight;
            psCoinAddTrans.localPosition    = posPsCoinAddRight;
            psCoinAddTrans.rotation         = Quaternion.Euler(rotPsCoinAddRight);
        }
    }
    /// <summary>
    /// While time remains, including exactly zero, the clock ticks and the fill shows the elapsed
    /// fraction: 30 of 90 seconds left gives 0.67. Once expired, the first frame with differing
    /// scores ends the match. That frame sets isGameFinish, which stops Update from calling this
    /// again.
    /// </summary>
    public void CounterGameTime(){
        if(m_TimeLeft >= 0){
			m_TimeLeft -= Time.deltaTime;
			timeText.text = m_TimeLeft.ToString("0");
			timeCountDown.type = Image.Type.Filled;
			timeCountDown.fillAmount = (GameConfig.GAME_TIME - m_TimeLeft)/ GameConfig.GAME_TIME;
        }
		else if (CheckWinLose()){
            FinishMatch();
            Singleton<GameController>.s_Instance.isGameFinish = true;
		}
        else{
            if (textGoldenGoal != null){
                if (!m_ShowGoldenGoal){
                    StartCoroutine(AnimGoldenGoal());
                }
            }
        }
    }

    /// <summary>
    /// Pops the banner in over m_TimeAnim, holds it for one second, then shrinks it away.
    /// </summary>
    IEnumerator AnimGoldenGoal(){
        m_ShowGoldenGoal = true;
        textGoldenGoal.transform.localScale = Vector3.zero;
        textGoldenGoal.transform.DOScale(Vector3.one,m_TimeAnim);
        yield return new WaitForSeconds(1f);
        textGoldenGoal.transform.DOScale(Vector3.zero,m_TimeAnim);
    }

    /// <summary>
    /// Result buttons are disabled while the results are computed. The total coin figure is read
    /// before ShowRewardCoin adds the reward. SetPanelResult must run before ShowRewardCoin because
    /// it fills m_ValueScore and isWin.
    /// </summary>
    void FinishMatch(){
        InteractiveButtons(false);
        ShowTotalCoin();
        SetPanelResult();
        ShowRewardCoin();
        Singleton<Plugin.ManagerAds>.s_Instance.ShowBanner();
        InteractiveButtons(true);
    }
    /// <summary>
    /// The clock runs only while the match has started, is not finished and is not between sets.
    /// </summary>
    void Update () {
        if (Singleton<GameController>.s_Instance.isGameFinish || !Singleton<GameController>.s_Instance.isGameStart ||Singleton<GameController>.s_Instance.isWaitNewSet)   return;
        CounterGameTime();
    }

    /// <summary>
    /// Notifies the game controller of the goal, then updates the text that later serves as the
    /// score.
    /// </summary>
    public void SetScoreText(int side, int score) {
        Singleton<GameController>.s_Instance.Goal();
        textScore[side].text = score.ToString();
    }
	
    void InteractiveButtons(bool isEnable) {
        foreach (var button in btnInResultpanel) {
            button.interactable = isEnable;
        }
    }
    
    #region button
    /// <summary>
    /// True when the parsed scores differ, meaning the match can be decided.
    /// </summary>
    public bool CheckWinLose(){
        GetResult();
        if (m_ValueScore[0] == m_ValueScore[1]){
            return false;
        }
        return true;
    }

    /// <summary>
    /// m_FinishGame lets this run only once. A loss, or reaching the Champion round, ends the
    /// tournament and opens its result panel. The rate prompt opens only for a won final. Otherwise
    /// Home is loaded, and InMainMenu is posted with the Tournament panel after the load completes.
    /// </summary>
    public void ButtonNextTournament(){
        if (!m_FinishGame){
            m_FinishGame = true;
            int currentRound = TournamentController.Instance.CurrentRoundValue + 1;
            EventDispatcherExtension.PostEvent(this,EventID.NextRound);
            if (!isWin || currentRound >= (int)CurrentRound.Champion){
                TournamentController.Instance.CurrentDoneTournament = true;
                panelsGamePlay.panelResult.ClosePanel();
                panelsGamePlay.panelResultTournament.OpenPanel();
                Singleton<GoogleAnalyticsControl>.s_Instance.LogAnalyticString(AnalyticsType.Tournament,((CurrentRound)currentRound).ToString(),1);
                if (currentRound == (int)CurrentRound.Champion && isWin){
                    Singleton<GoogleAnalyticsControl>.s_Instance.LogAnalyticString(AnalyticsType.Tournament,"WinTournament",1);
                    panelsGamePlay.panelRateUs.OpenPanel();
                }
            }
            else {
                Singleton<LoadSceneManager>.s_Instance.LoadScene(SceneEnum.Home, () => {
                    this.PostEvent(EventID.InMainMenu, PanelID.Tournament);
                });
            }
        }
    }
    #endregion
    /// <summary>
    /// When a saved choice list exists, all slots are hidden and then one is shown per saved ID, in
    /// order, with the icon from the skill manager. Without saved data the slots keep their scene
    /// state.
    /// </summary>
    void SetUpButtonSkill() {
        skillData = JsonUtility.FromJson<ListSkillChoosed>(ObscuredPrefs.GetString("SkillChoosed"));
        if (skillData != null && skillData.listSkillChoosed != null) {
            foreach (var button in groupButtonSkills) {
                button.gameObject.SetActive(false);	
            }
            for (int i = 0; i < skillData.listSkillChoosed.Count; i++) {
                groupButtonSkills[i].gameObject.SetActive(true);
                groupButtonSkills[i].SetSkill(m_SkillManager.GetData(skillData.listSkillChoosed[i]).Skill, (TypeSkill)skillData.listSkillChoosed[i]);
                Singleton<GoogleAnalyticsControl>.s_Instance.LogAnalyticString(AnalyticsType.ChooseSkill, ((TypeSkill)skillData.listSkillChoosed[i]).ToString(),1);
            }
        }
    }

    #region controller

    /// <summary>
    /// These handlers simply forward to GameController.
    /// </summary>
    public void ButtonHome(){
        Singleton<GameController>.s_Instance.ButtonHome();
    }

    public void ButtonShop(){
        Singleton<GameController>.s_Instance.ButtonShop();
    }

    public void ButtonShare(){
        Singleton<GameController>.s_Instance.ButtonShare();
    }

    public void ButtonResume(){
        Singleton<GameController>.s_Instance.ButtonResume();
    }

    public void ButtonPlayAgain(){
        Singleton<GameController>.s_Instance.ButtonPlayAgain();
    }

    public void ButtonPause(){
        Singleton<GameController>.s_Instance.Pause();
    }
    #endregion

    /// <summary>
    /// The text's start position is captured on first use, with a zero vector meaning not yet
    /// captured, and reset each time so repeated effects start from the same place. The bonus is
    /// added to m_TimeLeft only when the one-second move to the parent completes.
    /// </summary>
    public void ActionEffectTime(float timeEff){
        if (m_PositionTimeEffectText == Vector3.zero){
            m_PositionTimeEffectText = txtTimeEffect.transform.position;
        }
        txtTimeEffect.gameObject.SetActive(true);
        txtTimeEffect.transform.position = m_PositionTimeEffectText;
        txtTimeEffect.text = ("+"+ timeEff);
        Tweener tween = txtTimeEffect.transform.DOMove(txtTimeEffect.transform.parent.position,1);
        tween.OnComplete(()=>{
            m_TimeLeft += timeEff;
            txtTimeEffect.gameObject.SetActive(false); 
        });
    }

    #region show result
    /// <summary>
    /// Every tenth finished match opens the rate prompt and resets the counter. The counter is
    /// saved each time, so it carries across sessions.
    /// </summary>
    public void ShowPanelGameOver(){
        panelsGamePlay.panelResult.OpenPanel();
        panelsGamePlay.panelHUD.GetComponent<Animator>().SetTrigger("change");
        m_CountFinish++;
        if (m_CountFinish >= 10){
            m_CountFinish = 0;
            panelsGamePlay.panelRateUs.OpenPanel();
        }
        ObscuredPrefs.SetInt("CoutGameFinish",m_CountFinish);
    }
    #endregion
    #region interactive HandlePointerDown
    /// <summary>
    /// Each handler forwards to the player's input control only when one is assigned.
    /// </summary>
    public void HandlePointerLeftDown () {
        if(inputControlPlayer != null)
            inputControlPlayer.HandlePointerLeftDown ();
	}
	
	public void HandlePointerRightDown () {
        if(inputControlPlayer != null)
            inputControlPlayer.HandlePointerRightDown ();
	}
	
	public void HandlePointerKickDown () {
        if(inputControlPlayer != null)
            inputControlPlayer.HandlePointerKickDown ();
	}
	
	public void HandlePointerJumpDown () {
        if(inputControlPlayer != null)
            inputControlPlayer.HandlePointerJumpDown ();
	}
	
	public void HandlePointerKickUp () {
        if(inputControlPlayer != null)
            inputControlPlayer.HandlePointerKickUp ();
	}
	
	public void handlePointerJumpUp () {
        if(inputControlPlayer != null)
            inputControlPlayer.handlePointerJumpUp ();
	}
	
	public void HandlePointerLeftUp() {
        if(inputControlPlayer != null)
            inputControlPlayer.HandlePointerLeftUp ();
	}
	
	public void HandlePointerRightUp () {
        if(inputControlPlayer != null)
            inputControlPlayer.HandlePointerRightUp ();
    }
    public void ButtonKick(){
        if (inputControlPlayer != null)
            inputControlPlayer.ButtonKick();
    }
    #endregion
}
