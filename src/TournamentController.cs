using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using ObserverFramework;
using UnityEngine;

/// <summary>
/// The tournament of eight: the draw, the rounds, the keys and the prize. The bracket is the saved
/// "DataTournament" (four groups of 8, 4, 2 and 1; the pair of index i is i ^ 1 and its winner goes
/// to index i / 2 of the next group). CurrentRoundValue is the last group filled: -1 before any
/// draw, 0 to 2 while the player's match of that group is due, 3 when a champion stands.
/// </summary>
public class TournamentController : TSingleton<TournamentController>
{
    public const string KEY_DATA = "DataTournament";
    public const int MAX_KEY = 3;
    /// <summary>Seconds of the timer per key (the key slider's range).</summary>
    public const float TIME_GET_KEY = 1200f;
    const string KEY_ROUND = "CurrentRoundTournament";
    const string KEY_DONE = "CurrentDoneTournament";
    const string KEY_KEY = "KeyTournament";
    const string KEY_TIME = "TimeCountingDownKey";
    static readonly int[] GROUP_SIZE = { 8, 4, 2, 1 };

    /// <summary>
    /// Seconds left until the next key; counts only while keys are below MAX_KEY, 0 otherwise.
    /// </summary>
    public float timeCountingDown;

    private int m_SavedSecond;

    public int CurrentRoundValue
    {
        get { return ObscuredPrefs.GetInt(KEY_ROUND, -1); }
        private set { ObscuredPrefs.SetInt(KEY_ROUND, value); }
    }

    /// <summary>
    /// Set when the player lost or played the final; the opponent record is dropped then.
    /// </summary>
    public bool CurrentDoneTournament
    {
        get { return ObscuredPrefs.GetBool(KEY_DONE, false); }
        set
        {
            ObscuredPrefs.SetBool(KEY_DONE, value);
            if (value) {
                ObscuredPrefs.SetString("DataCPU", string.Empty);
            }
        }
    }

    public int CurrentKeyTournament
    {
        get { return ObscuredPrefs.GetInt(KEY_KEY, MAX_KEY); }
        set { ObscuredPrefs.SetInt(KEY_KEY, value); }
    }

    public override void Awake()
    {
        base.Awake();
        timeCountingDown = ObscuredPrefs.GetInt(KEY_TIME, (int)TIME_GET_KEY);
        m_SavedSecond = (int)timeCountingDown;
    }

    void Start()
    {
        this.RegisterListener(EventID.NextRound, NextRound);
    }

    void OnDestroy()
    {
        SaveTime();
        if (EventDispatcher.HasInstance()) {
            EventDispatcher.Instance.RemoveListener(EventID.NextRound, NextRound);
        }
    }

    void Update()
    {
        if (CurrentKeyTournament >= MAX_KEY) {
            timeCountingDown = 0;
        }
        else {
            if (timeCountingDown <= 0) {
                timeCountingDown = TIME_GET_KEY;
            }
            timeCountingDown -= Time.unscaledDeltaTime;
            if (timeCountingDown <= 0) {
                CurrentKeyTournament++;
                timeCountingDown = CurrentKeyTournament >= MAX_KEY ? 0 : TIME_GET_KEY;
            }
        }
        if ((int)timeCountingDown != m_SavedSecond) {
            SaveTime();
        }
    }

    void SaveTime()
    {
        m_SavedSecond = (int)timeCountingDown;
        ObscuredPrefs.SetInt(KEY_TIME, m_SavedSecond);
    }

    /// <summary>
    /// Makes sure a draw exists: a first one is made when none is saved.
    /// </summary>
    public void LoadDataTournament()
    {
        if (CurrentRoundValue < 0 || LoadData() == null) {
            ResetTournament();
        }
    }

    /// <summary>
    /// A new draw: the player and seven opponents in the first group. Starting one after the end
    /// costs a key, which the caller takes.
    /// </summary>
    public void ResetTournament()
    {
        PlayerData data = new PlayerData();
        for (int g = 0; g < GROUP_SIZE.Length; g++) {
            data.groupPlayersData[g].InitPlayer(GROUP_SIZE[g]);
            foreach (PlayerBaseData player in data.groupPlayersData[g].playerData) {
                player.roundType = (CurrentRound)g;
            }
        }
        int countAvatar = AvatarCount();
        int myAvatar = GetMyAvatar();
        int myIndex = Random.Range(0, GROUP_SIZE[0]);
        foreach (PlayerBaseData player in data.groupPlayersData[0].playerData) {
            player.idAvatar = Random.Range(0, countAvatar);
            if (player.index == myIndex) {
                player.isMyPlayer = true;
                player.idAvatar = myAvatar;
            }
        }
        ObscuredPrefs.SetBool(KEY_DONE, false);
        CurrentRoundValue = 0;
        Save(data);
    }

    /// <summary>
    /// Plays out every match left, up to the champion.
    /// </summary>
    public void AutoFinishTournament()
    {
        PlayerData data = LoadData();
        if (data == null) return;
        for (int round = Mathf.Max(CurrentRoundValue, 0); round < (int)CurrentRound.Champion; round++) {
            PlayRound(data, round, -1);
            CurrentRoundValue = round + 1;
        }
        Save(data);
    }

    /// <summary>
    /// Saves "LevelBot" for a chosen level: each level is a group of three bot levels
    /// (0: 0-2, 1: 3-5, 2: 6-8), one drawn at random.
    /// </summary>
    public void SetLevelCPUData(int level)
    {
        ObscuredPrefs.SetInt("LevelBot", level * 3 + Random.Range(0, 3));
    }

    /// <summary>
    /// The prize of the furthest group the player reached (0: first round, 3: champion).
    /// </summary>
    public int GetCoinRecieveTournament()
    {
        PlayerData data = LoadData();
        if (data == null) return 0;
        List<int> reward = Singleton<DataCommon>.s_Instance.rewardTournament;
        int stage = 0;
        for (int g = 0; g < GROUP_SIZE.Length; g++) {
            if (FindMyPlayer(data.groupPlayersData[g]) >= 0) {
                stage = g;
            }
        }
        return reward[Mathf.Min(stage, reward.Count - 1)];
    }

    /// <summary>
    /// After the player's match: records ScorePlayer and ScoreCPU, plays out the other pairings of
    /// the round and fills the next group with the winners.
    /// </summary>
    void NextRound(object param = null)
    {
        int round = CurrentRoundValue;
        PlayerData data = LoadData();
        if (data == null || round < 0 || round >= (int)CurrentRound.Champion) return;

        GroupPlayerData group = data.groupPlayersData[round];
        int myIndex = FindMyPlayer(group);
        if (myIndex >= 0) {
            PlayerBaseData me = group.playerData[myIndex];
            PlayerBaseData opponent = group.playerData[myIndex ^ 1];
            me.score = ObscuredPrefs.GetInt("ScorePlayer", 0);
            opponent.score = ObscuredPrefs.GetInt("ScoreCPU", 0);
            me.isWinner = me.score > opponent.score;
            opponent.isWinner = !me.isWinner;
        }
        PlayRound(data, round, myIndex);
        CurrentRoundValue = round + 1;
        Save(data);
    }

    /// <summary>
    /// Gives each pair of the group, but the one of index skip, a random result, then moves the
    /// winners on.
    /// </summary>
    void PlayRound(PlayerData data, int round, int skip)
    {
        PlayerBaseData[] players = data.groupPlayersData[round].playerData;
        for (int i = 0; i < players.Length; i += 2) {
            if (skip >= 0 && skip / 2 == i / 2) continue;
            int winScore = Random.Range(1, 6);
            int winner = i + Random.Range(0, 2);
            players[winner].score = winScore;
            players[winner].isWinner = true;
            players[winner ^ 1].score = Random.Range(0, winScore);
            players[winner ^ 1].isWinner = false;
        }
        PlayerBaseData[] next = data.groupPlayersData[round + 1].playerData;
        for (int i = 0; i < players.Length; i++) {
            if (!players[i].isWinner) continue;
            PlayerBaseData player = next[i / 2];
            player.isMyPlayer = players[i].isMyPlayer;
            player.idAvatar = players[i].idAvatar;
            player.name = players[i].name;
            player.score = 0;
            player.isWinner = false;
        }
    }

    /// <summary>
    /// Saves the bracket and, while the player is in the current group, the opponent as "DataCPU"
    /// with a strength ("LevelBot") that grows by round.
    /// </summary>
    void Save(PlayerData data)
    {
        ObscuredPrefs.SetString(KEY_DATA, JsonUtility.ToJson(data));
        int round = CurrentRoundValue;
        string cpu = string.Empty;
        if (round >= 0 && round < (int)CurrentRound.Champion && !CurrentDoneTournament) {
            GroupPlayerData group = data.groupPlayersData[round];
            int myIndex = FindMyPlayer(group);
            if (myIndex >= 0) {
                PlayerBaseData opponent = group.playerData[myIndex ^ 1];
                cpu = JsonUtility.ToJson(new CPUData(opponent.idAvatar, opponent.name));
                SetLevelCPUData(round);
            }
        }
        ObscuredPrefs.SetString("DataCPU", cpu);
    }

    PlayerData LoadData()
    {
        return JsonUtility.FromJson<PlayerData>(ObscuredPrefs.GetString(KEY_DATA));
    }

    int FindMyPlayer(GroupPlayerData group)
    {
        for (int i = 0; i < group.playerData.Length; i++) {
            if (group.playerData[i].isMyPlayer) return i;
        }
        return -1;
    }

    int AvatarCount()
    {
        return Singleton<DataCommon>.s_Instance.listAvatar.Length;
    }

    int GetMyAvatar()
    {
        PlayFabUserData user = JsonUtility.FromJson<PlayFabUserData>(ObscuredPrefs.GetString("LOCAL_USER_DATA"));
        if (user == null) return 0;
        return user.userPublisherData.idAvatar;
    }
}
