/*
 * Draws the tournament bracket each time the panel is enabled. It reads the saved round and done
 * state from TournamentController and the saved bracket JSON from prefs. When no round has been
 * played, it generates eight round-one players once and persists that fact under "IsGenerate".
 * FillData then reveals the saved results round by round and disables the Continue button until it
 * finishes. Continue either starts the next match through the skill panel, or spends a key to
 * start a new tournament once it is over.
 */
using System.Collections;
using System.Collections.Generic;
using ObserverFramework;
using UnityEngine;
using UnityEngine.UI;

public class PanelTournament : UIController
{
    public GameObject[] groupScoreBoard = new GameObject[3];
    public GameObject[] groupNextRound = new GameObject[3];
    public UIController panelChooseSkill;
    public UIController panelGetMoreKey;
    public UIController panelInfo;
    public PlayerBaseTournament[] listPlayerTournament;
    public Button buttonContinue;
    public Text textButton;
    public Slider sliderCountingTime;
    public Text textNumOfKey;
    public Button buttonInfo;
    private Sprite[] m_ListAvatar;
    /// <summary>
    /// Ten shuffle passes over the eight round-one slots.
    /// </summary>
    private int m_CountTimesRandomAvatar = 10, m_MaxPlayerRound1 = 8;
    private bool m_IsGeneratorGroup8;
    void Start()
    {
        buttonContinue.onClick.AddListener(ContinueToStartGame);
        buttonInfo.onClick.AddListener(OpenInfo);
        sliderCountingTime.maxValue = TournamentController.TIME_GET_KEY;
        // The slider range matches the controller's key timer, which CountingTimeGetKey mirrors
        // each frame.
        this.RegisterListener(ObserverFramework.EventID.ChooseAvatar, ChangeAvatarMyPlayer);
    }

    private void OnDestroy()
    {
        if (ObserverFramework.EventDispatcher.HasInstance())
            ObserverFramework.EventDispatcher.Instance.RemoveListener(ObserverFramework.EventID.ChooseAvatar, ChangeAvatarMyPlayer);
    }
    private void OnEnable()
    {
        // Runs on every enable, so the bracket is rebuilt each time the panel opens.
        LoadTournament();
    }
    void Update()
    {
        CountingTimeGetKey();
    }
    private void LoadTournament()
    {
        m_IsGeneratorGroup8 = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("IsGenerate", false);
        m_ListAvatar = DataCommon.Instance.listAvatar;
        SetUpDataTournament();
    }
    private void ChangeAvatarMyPlayer(object param = null)
    {
        // param must be a boxed int that indexes the avatar list. Every slot marked as the
        // player's gets the new sprite.
        int newAvatarId = (int)param;
        foreach (PlayerBaseTournament o in listPlayerTournament)
        {
            if (o.isMyPlayer)
            {
                o.iconAvatar.sprite = m_ListAvatar[newAvatarId];
            }
        }
    }

    private void SetUpDataTournament()
    {
        int currentRound = TournamentController.Instance.CurrentRoundValue;
        // A round value of -1 means no round has been played yet. FillData(-1) then loops zero
        // times, and the players appear through Random8NewPlayers.
        if (currentRound == -1)
        {
            RandomPlayersRound1();
        }
        else
        {
            textButton.text = "New Tournament";
        }
        if (TournamentController.Instance.CurrentDoneTournament)
        {
            TournamentController.Instance.AutoFinishTournament();
            for (; currentRound < (int)CurrentRound.Champion; currentRound++)
            {
            }
            textButton.text = "New Tournament";
        }
        else
        {
            textButton.text = "Continue";
        }
        // FillData sets the button again once saved data loads.
        buttonContinue.interactable = TournamentController.Instance.CurrentKeyTournament >= 0;

        StartCoroutine(FillData(currentRound));
    }
    private void RandomPlayersRound1()
    {
        if (!m_IsGeneratorGroup8)
        {
            // The saved flag makes generation happen once per tournament, however often the panel
            // is enabled.
            for (int i = 0; i < m_MaxPlayerRound1; i++)
            {

                listPlayerTournament[i].gameObject.SetActive(true);
            }
            StartCoroutine(Random8NewPlayers());
            m_IsGeneratorGroup8 = true;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("IsGenerate", m_IsGeneratorGroup8);
        }
    }

    IEnumerator Random8NewPlayers()
    {
        // Shows random avatars 10 times, 0.05 seconds apart (about 0.5 seconds), as a shuffle,
        // before the saved round 0 is filled in.
        for (int i = 0; i < m_CountTimesRandomAvatar; i++)
        {
            for (int j = 0; j < m_MaxPlayerRound1; j++)
            {
                int randomAvatarIndex = Random.Range(0, m_ListAvatar.Length);
                listPlayerTournament[j].iconAvatar.sprite = m_ListAvatar[randomAvatarIndex];
            }

            yield return new WaitForSeconds(0.05f);
        }
        StartCoroutine(FillData(0));
    }

    private void ResetTournament()
    {
        // Clearing the flag lets the next RandomPlayersRound1 call generate again.
        m_IsGeneratorGroup8 = false;
        textButton.text = "Continue";
        foreach (GameObject o in groupScoreBoard)
        {
            if (o != null)
                o.SetActive(false);
        }
        foreach (PlayerBaseTournament o in listPlayerTournament)
        {
            // Each slot's Reset also hides the slot.
            o.Reset();
        }
        foreach (GameObject o in groupNextRound)
        {
            if (o != null)
                o.gameObject.SetActive(false);
        }
    }

    public void ContinueToStartGame()
    {
        Singleton<SoundManager>.Instance.PlayOnShoot(SoundType.MenuTap);
        Singleton<SoundManager>.Instance.StopMusic();
        int currentRound = TournamentController.Instance.CurrentRoundValue;
        // The mode is saved before branching, so a later match scene reads Tournament.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("GameMode", (int)GameMode.Tournament);
        // A round value of 3 or more, or a done tournament, means it is over. Starting again costs
        // one key, after which both the controller and this panel are reset and round one is
        // regenerated.
        if (currentRound >= 3 || TournamentController.Instance.CurrentDoneTournament)
        {
            if (TournamentController.Instance.CurrentKeyTournament > 0)
            {
                TournamentController.Instance.CurrentKeyTournament--;
                TournamentController.Instance.ResetTournament();
                ResetTournament();
                RandomPlayersRound1();
            }
            else
            {
                if (panelGetMoreKey != null)
                {
                    panelGetMoreKey.OpenPanel();
                }
                return;
            }
        }
        else
        {
            if (panelChooseSkill != null)
            {
                panelChooseSkill.OpenPanel();
            }
        }
    }

    IEnumerator FillData(int indexRound)
    {
        string stringData = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("DataTournament");
        PlayerData tempData = JsonUtility.FromJson<PlayerData>(stringData);
        if (tempData != null)
        {
            buttonContinue.interactable = false;
            // Reveals rounds 0 through indexRound, 0.5 seconds apart. Round n also shows the score
            // board with index n-1. For example, indexRound 2 fills rounds 0, 1 and 2, shows
            // boards 0 and 1, and takes about 1.5 seconds. PlayerData holds four rounds, so
            // indexRound must stay below 4.
            for (int countRound = 0; countRound <= indexRound; countRound++)
            {
                if (countRound > 0)
                {
                    if (groupScoreBoard[countRound - 1] != null)
                        groupScoreBoard[countRound - 1].SetActive(true);
                }
                GroupPlayerData dataPerRound = tempData.groupPlayersData[countRound];
                for (int i = 0; i < listPlayerTournament.Length; i++)
                {
                    foreach (PlayerBaseData data in dataPerRound.playerData)
                    {
                        // A slot gets data only when both its indexData and roundType match a
                        // saved entry. Slots without a match keep their earlier state.
                        if (data.index == listPlayerTournament[i].indexData && data.roundType == listPlayerTournament[i].roundType)
                        {
                            listPlayerTournament[i].gameObject.SetActive(true);
                            listPlayerTournament[i].SetInfoPlayerBase(data.isMyPlayer, data.idAvatar, data.isWinner, data.score);
                        }
                    }

                }
                yield return new WaitForSeconds(0.5f);
            }
            // If no saved data parses, the button keeps the state SetUpDataTournament gave it.
            buttonContinue.interactable = true;
        }
    }
    private void CountingTimeGetKey()
    {
        if (sliderCountingTime != null)
        {
            sliderCountingTime.value = TournamentController.Instance.timeCountingDown;
        }
        if (textNumOfKey != null)
        {
            textNumOfKey.text = TournamentController.Instance.CurrentKeyTournament.ToString();
        }
    }
    private void OpenInfo()
    {
        panelInfo.OpenPanel();
    }
}
