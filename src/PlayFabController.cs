/*
 * Connects the game to PlayFab: once the SNS login flag is set, it logs in with a custom ID (the
 * Game Center ID if set, otherwise the device identifier) and then fetches the one-match and
 * tournament leaderboards. Each leaderboard fetch loads the top rows and then the rows around the
 * player. Every listed player triggers a user-data lookup whose KEY_USER_INFO JSON is cached in
 * playerInfo and announced through the GetDataUser event, and AdditionalInfoLeaderBoard attaches
 * that data to matching rows. Name, avatar and score changes are saved to ObscuredPrefs under
 * KEY_LOCAL_USER_DATA at once and sent to the server only after an internet check succeeds, while
 * skins, coins, tournament key and player data are backed up and restored as one JSON user-data
 * entry.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using ObserverFramework;
using Facebook.Unity;
using WelraVex;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Other code reaches this controller through the inherited s_Instance, as SetUpToBackUp itself
/// does.
/// </summary>
public class PlayFabController : PersistentSingleton<PlayFabController>
{
    public const string KEY_NUM_OF_WIN = "NUMOFWIN";
    public const string KEY_NUM_OF_LOSE = "NUMOFLOSE";
    public const string KEY_USER_INFO = "USER_INFO";
    public const string KEY_LOCAL_USER_DATA = "LOCAL_USER_DATA";
    public const string KEY_LOCAL_DISPLAYNAME = "LOCAL_DISPLAYNAME";
    public const string KEY_CHANGE_SCORE = "IsChangeScore";
    /// <summary>
    /// Number of top rows requested per leaderboard, also written into each PlayFabLeaderboard's
    /// amount before its Init in Start.
    /// </summary>
    public const int LEADERBOARD_NUM = 10;
    /// <summary>
    /// Number of rows requested around the current player; GetLeaderBoardAroundUser writes exactly
    /// that many slots of leaderboardAroundUser.
    /// </summary>
    public const int LEADERBOARD_AROUND_NUM = 5;
    public const int MAX_LENGTH_DISPLAYNAME = 15;
    /// <summary>
    /// Used only when SubmitLeaderboard first rebuilds userScore from the win and loss counts;
    /// later wins add the caller's deltaScore instead.
    /// </summary>
    private const int POINT_ADD_WIN = 3;
    /// <summary>
    /// Points taken from userScore for each loss in SubmitLeaderboard.
    /// </summary>
    private const int POINT_SUBS_LOSE = 1;

    /// <summary>
    /// Copied to PlayFabSettings.TitleId in Start and sent as the TitleId of the login request.
    /// </summary>
    public string playFabId = "3526";
    /// <summary>
    /// Holds the PlayFab player ID returned by login; leaderboard entries are compared with it to
    /// find the current player, and restore reads this player's data with it.
    /// </summary>
    public string accountCustomID = string.Empty;
    /// <summary>
    /// When non-empty at login it replaces the device identifier as the custom login ID.
    /// </summary>
    public string gameCenterId = string.Empty;

    string m_CustomDeviceID = string.Empty;

    /// <summary>
    /// Indexed by (int)GameMode in GetDataLeaderboardByType, so element order must follow the
    /// GameMode values.
    /// </summary>
    public PlayFabLeaderboard[] leaderboard;
    public PlayFabUserData currentPlayer;

    public PlayerProfileViewConstraints m_ProfileInfoSetting;
    public Dictionary<string, UserPublisherData> worldPlayers;
    /// <summary>
    /// Maps a PlayFab player ID to that player's raw KEY_USER_INFO JSON; GetUserTitleData fills it
    /// and AdditionalInfoLeaderBoard reads it.
    /// </summary>
    public Dictionary<string, string> playerInfo;
    /// <summary>
    /// Start waits on this flag before the first login, so login from Start begins only after
    /// something sets it to true.
    /// </summary>
    public bool isLoginSNS = false;
    public DataBackUp dataBackUp;

    GetPlayerCombinedInfoRequestParams m_LoginRequestParams;
    /// <summary>
    /// Blocks overlapping Login calls; both the success and failure callbacks clear it.
    /// </summary>
    bool m_IsLoging = false;
    /// <summary>
    /// Minimum seconds between server fetches of one leaderboard; earlier requests reuse the cached
    /// rows.
    /// </summary>
    float m_TimeBetween2Loading = 30;
    /// <summary>
    /// Runs as a coroutine: prepares the dictionaries and a placeholder player, loads any saved
    /// player, sizes and initializes each leaderboard, then suspends until isLoginSNS is true
    /// before logging in and initializing the backup.
    /// </summary>
    IEnumerator Start()
    {
        // GetUserTitleData posts GetDataUser with a player ID; this listener then attaches that
        // player's cached info to the leaderboard rows.
        EventDispatcherExtension.RegisterListener(this, EventID.GetDataUser, AdditionalInfoLeaderBoard);
        worldPlayers = new Dictionary<string, UserPublisherData>();
        playerInfo = new Dictionary<string, string>();
        currentPlayer = new PlayFabUserData(string.Empty, string.Empty, 0, -1, 0, 0, 0);
        PlayFabSettings.TitleId = this.playFabId;
        // Runs after the placeholder is created so that a saved player, if one parses, replaces
        // it.
        SyncToLocal();

        for (int i = 0; i < this.leaderboard.Length; i++)
        {
            this.leaderboard[i].amount = LEADERBOARD_NUM;
            this.leaderboard[i].Init();
        }

        yield return new WaitUntil(() => { return isLoginSNS == true; });

        Login();

        dataBackUp.Init();

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Unregisters the GetDataUser listener added in Start, but only when a dispatcher instance
    /// exists.
    /// </summary>
    private void OnDestroy()
    {
        if (EventDispatcher.HasInstance())
        {
            EventDispatcher.Instance.RemoveListener(EventID.GetDataUser, AdditionalInfoLeaderBoard);
        }
    }

    #region Login
    /// <summary>
    /// Signs in with CreateAccount set, so an unknown custom ID gets a new account. On success it
    /// stores the PlayFab ID, runs loginDone, sets a display name if none is known and loads the
    /// leaderboards; on failure it logs and runs loginFail.
    /// </summary>
    public void Login(Action loginDone = null, Action loginFail = null)
    {
    		// A call made while a request is in flight returns at once, and its callbacks never
    		// run.
    		if (this.m_IsLoging == true) return;
            this.m_IsLoging = true;

		    if (!gameCenterId.Equals (string.Empty))
		    {
			m_CustomDeviceID = gameCenterId;
		    } else {
			m_CustomDeviceID = SystemInfo.deviceUniqueIdentifier;
		    }

        var request = new LoginWithCustomIDRequest
        {
            TitleId = playFabId,
            CreateAccount = true,
            CustomId = m_CustomDeviceID,
            InfoRequestParameters = m_LoginRequestParams
        };

        PlayFabClientAPI.LoginWithCustomID(request, (result) =>
        {
            this.m_IsLoging = false;
            accountCustomID = result.PlayFabId;

            if (loginDone != null)
                loginDone();

            // Only when no name is in memory: with no saved local data the PlayFab ID becomes the
            // display name, otherwise the saved player is reloaded and its name is sent to the
            // server.
            if (string.IsNullOrEmpty(currentPlayer.userName))
            {
                if (ObscuredPrefs.GetString(KEY_LOCAL_USER_DATA, string.Empty).Equals(string.Empty))
                {
                    SetPlayerDisplayInfo(accountCustomID);
                }
                else
                {
                    currentPlayer = JsonUtility.FromJson<PlayFabUserData>(ObscuredPrefs.GetString(KEY_LOCAL_USER_DATA));
                    SetPlayerDisplayInfo(currentPlayer.userName);
                }
            }

            // Leaderboards are requested only here after login, because GetDataLeaderboardByType
            // returns early for a client that is not logged in.
            InitLeaderboard();

        }, (error) =>
        {
            this.m_IsLoging = false;

            Debug.Log("Error logging in player with custom ID: " + error.ErrorMessage);

            if (loginFail != null)
                loginFail();
        });
    }
    #endregion

    #region GET / SET STATISTIC

    public void CheckClientLoggedIn()
    {
        if (!PlayFabClientAPI.IsClientLoggedIn())
        {
            return;
        }
    }

    /// <summary>
    /// Fetches the named statistics and passes them to action as name-to-value pairs; when none
    /// come back, or the request fails, action is not called.
    /// </summary>
    public void GetPlayerStatistics(List<string> key, Action<Dictionary<string, int>> action)
    {
        GetPlayerStatisticsRequest request = new GetPlayerStatisticsRequest()
        {
            StatisticNames = key,
        };

        PlayFabClientAPI.GetPlayerStatistics(request, result =>
        {
            if (result.Statistics == null || result.Statistics.Count == 0)
            {
                Debug.Log("No static user data available");
            }
            else
            {
                Dictionary<string, int> getDic = new Dictionary<string, int>();
                foreach (var eachStat in result.Statistics)
                {
                    getDic.Add(eachStat.StatisticName, eachStat.Value);
                }

                if (action != null)
                    action(getDic);
            }
        }, error =>
        {
            Debug.LogError("Got error getting user statistics");
        });
    }

    /// <summary>
    /// Sends the given statistic updates; action runs only on success, and errors are only logged.
    /// </summary>
    public void SetUserStatistic(List<StatisticUpdate> lstUserData, Action action)
    {
        CheckClientLoggedIn();
        UpdatePlayerStatisticsRequest request = new UpdatePlayerStatisticsRequest()
        {
            Statistics = lstUserData
        };
        PlayFabClientAPI.UpdatePlayerStatistics(request, result =>
        {
            if (action != null)
                action();
        }, error => Debug.Log("Got error setting user statistics. " + error.ErrorMessage));
    }

    #endregion

    #region HANDLE LEADERBOARD

    /// <summary>
    /// Does nothing when not logged in; otherwise wraps one statistic update for the leaderboard
    /// named key.
    /// </summary>
    public void SubmitScoreToLeaderboard(string key, int score, Action action = null)
    {
        if (!PlayFabClientAPI.IsClientLoggedIn())
        {
            return;
        }

        StatisticUpdate updateScore = new StatisticUpdate();
        updateScore.StatisticName = key;
        updateScore.Value = score;

        SetUserStatistic(new List<StatisticUpdate>() { updateScore },action);
    }

    /// <param name="startPos">bat dau tu so</param>
    /// <param name="count">So bang xep hang</param>
    /// <param name="type">Gui di de gui thong bao khi loading xong</param>
    public void GetLeaderBoardData(string key, PlayFabLeaderboard ld, int startPos, int count, int type = 0)
    {
        // isUpdated[0] tracks the top list and isUpdated[1] the around-player list; ServerLoading
        // carries type so listeners can tell which board is loading.
        ld.isUpdated[0] = false;
        EventDispatcherExtension.PostEvent(this, EventID.ServerLoading, type);

        GetLeaderboardRequest request = new GetLeaderboardRequest()
        {
            StatisticName = key,
            StartPosition = startPos,
            MaxResultsCount = count
        };
        // On success it fills the slots, posts ServerLoaded and chains the around-player request;
        // on error only ServerError is posted and the around-player list is not refreshed.
        PlayFabClientAPI.GetLeaderboard(request, result =>
        {
            if (result.Leaderboard == null || result.Leaderboard.Count == 0)
            {
                Debug.Log("No leaderboard data available " + type);
                ld.realAmountLeaderboard = 0;
            }
            else
            {
                ld.realAmountLeaderboard = result.Leaderboard.Count;
                // Reset to -1 so it stays -1 unless the current player is among the returned rows.
                ld.currentPlayer.leaderboardID = -1;

                // Slots and results share index i; for example, with startPos 0, count 10 and 7
                // rows returned, slots 0-6 are filled and slots 7-9 are blanked.
                for (int i = startPos; i < startPos + count; i++)
                {
                    if (i < result.Leaderboard.Count)
                    {
                        ld.leaderboard[i].userName = result.Leaderboard[i].DisplayName;
                        ld.leaderboard[i].playfabID = result.Leaderboard[i].PlayFabId;
                        ld.leaderboard[i].score = result.Leaderboard[i].StatValue;
                        ld.leaderboard[i].id = result.Leaderboard[i].Position;
                        // Each listed player starts its own user-data request, and its result
                        // arrives later through the GetDataUser event.
                        GetUserTitleData(result.Leaderboard[i].PlayFabId);

                        if (result.Leaderboard[i].PlayFabId == accountCustomID)
                        {
                            ld.currentPlayer.id = result.Leaderboard[i].Position;
                            ld.currentPlayer.playfabID = result.Leaderboard[i].PlayFabId;
                            ld.currentPlayer.leaderboardID = i;
                            ld.currentPlayer.score = result.Leaderboard[i].StatValue;
                        }
                    }
                    else
                    {
                        // Blanking keeps rows from an earlier, longer result from staying visible.
                        ld.leaderboard[i].userName = string.Empty;
                        ld.leaderboard[i].playfabID = string.Empty;
                        ld.leaderboard[i].score = -1;
                        ld.leaderboard[i].id = 0;
                    }
                }
            }

            ld.isUpdated[0] = true;
            EventDispatcherExtension.PostEvent(this, EventID.ServerLoaded, type);
            GetLeaderBoardAroundUser(key, ld, LEADERBOARD_AROUND_NUM, type);
        }, error =>
        {
            Debug.Log("Got error retrieving leaderboard data : " + error.ErrorMessage);
            EventDispatcherExtension.PostEvent(this, EventID.ServerError, type);
        });
    }
    /// <summary>
    /// Fills leaderboardAroundUser with up to count entries around the current player and, on
    /// success, records the time used for throttling.
    /// </summary>
    public void GetLeaderBoardAroundUser(string key, PlayFabLeaderboard ld, int count, int type = 0)
    {
        ld.isUpdated[1] = false;
        EventDispatcherExtension.PostEvent(this, EventID.ServerLoading, type);

        GetLeaderboardAroundPlayerRequest request = new GetLeaderboardAroundPlayerRequest()
        {
            StatisticName = key,
            MaxResultsCount = count
        };
        PlayFabClientAPI.GetLeaderboardAroundPlayer(request, result =>
        {
            if (result.Leaderboard == null || result.Leaderboard.Count == 0)
            {
                Debug.Log("No leaderboard user data available");
                ld.realAmountLeaderboardAroundUser = 0;
            }
            else
            {
                ld.realAmountLeaderboardAroundUser = result.Leaderboard.Count;
                ld.currentPlayer.leaderboardAroundUserID = -1;

                for (int i = 0; i < count; i++)
                {
                    if (i < result.Leaderboard.Count)
                    {
                        ld.leaderboardAroundUser[i].userName = result.Leaderboard[i].DisplayName;
                        ld.leaderboardAroundUser[i].playfabID = result.Leaderboard[i].PlayFabId;
                        ld.leaderboardAroundUser[i].score = result.Leaderboard[i].StatValue;
                        ld.leaderboardAroundUser[i].id = result.Leaderboard[i].Position;
                        GetUserTitleData(result.Leaderboard[i].PlayFabId);
                        // When the current player's row is found here, its position and score
                        // overwrite those set by the top-list fetch.
                        if (result.Leaderboard[i].PlayFabId == accountCustomID)
                        {
                            if (ld.currentPlayer.id >= 0 && result.Leaderboard[i].Position < ld.currentPlayer.id)
                            {

                            }
                            ld.currentPlayer.id = result.Leaderboard[i].Position;
                            ld.currentPlayer.playfabID = result.Leaderboard[i].PlayFabId;
                            ld.currentPlayer.leaderboardAroundUserID = i;
                            ld.currentPlayer.score = result.Leaderboard[i].StatValue;
                        }
                    }
                    else
                    {
                        ld.leaderboardAroundUser[i].userName = string.Empty;
                        ld.leaderboardAroundUser[i].playfabID = string.Empty;
                        ld.leaderboardAroundUser[i].score = -1;
                        ld.leaderboardAroundUser[i].id = 0;
                    }
                }
            }

            ld.isUpdated[1] = true;

            EventDispatcherExtension.PostEvent(this, EventID.ServerLoaded, type);

            // Set only here, so the throttle counts from the end of the two-step fetch; a failed
            // fetch keeps the old time and allows an immediate retry.
            ld.lastTimeUpdate = Time.time;
        }, error =>
        {
            EventDispatcherExtension.PostEvent(this, EventID.ServerError, type);
        });
    }

    /// <summary>
    /// Refreshes a mode's leaderboard unless it was fetched less than m_TimeBetween2Loading seconds
    /// ago; the mode's display text is the statistic name.
    /// </summary>
    public void GetDataLeaderboardByType(GameMode type)
    {
        if (!PlayFabClientAPI.IsClientLoggedIn())
        {
            return;
        }


		// Example: last update at 100 s and now 120 s gives 20 < 30, so the cached rows are kept
		// and ServerLoaded is posted with the mode.
		if ((Time.time - leaderboard [(int)type].lastTimeUpdate) < m_TimeBetween2Loading) {
			EventDispatcherExtension.PostEvent (this, EventID.ServerLoaded, type);
			return;
		}
		GetLeaderBoardData (WelraVex.StringEnum.GetDisplayText (type), leaderboard [(int)type], 0, LEADERBOARD_NUM, (int)type);
    }

    void InitLeaderboard()
    {
		GetDataLeaderboardByType (GameMode.OneMatch);
		GetDataLeaderboardByType (GameMode.Tournament);
    }
    #endregion

    #region Handle Info Data

    /// <summary>
    /// Handler for GetDataUser, where param is a player ID. It parses that player's cached JSON and
    /// assigns it to the current player if the ID matches this account, and to every row with that
    /// ID in both lists of each leaderboard.
    /// </summary>
    void AdditionalInfoLeaderBoard(object param = null)
    {
        string key = (string)param;
        UserPublisherData data = JsonUtility.FromJson<UserPublisherData>(playerInfo[key]);

        if (key.Equals(accountCustomID))
        {
            currentPlayer.userPublisherData = data;
        }
        foreach (PlayFabLeaderboard _leaderboard in leaderboard)
        {
            {
                foreach (PlayFabUserData _data in _leaderboard.leaderboard)
                {
                    if (_data.playfabID.Equals(key))
                    {
                        _data.userPublisherData = data;
                    }
                }

                foreach (PlayFabUserData _data in _leaderboard.leaderboardAroundUser)
                {
                    if (_data.playfabID.Equals(key))
                    {
                        _data.userPublisherData = data;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Empty names are ignored, and ChangeDisPlayName is posted at once. Online and logged in, the
    /// name is stored locally only after PlayFab accepts it; offline, it is stored locally at once
    /// without calling done; online but logged out, nothing is stored.
    /// </summary>
    public void SetPlayerDisplayInfo(string name = "",Action done = null, Action goterror = null)
    {
        if (name.Equals(string.Empty))
        {
            return;
        }

        EventDispatcherExtension.PostEvent(this, EventID.ChangeDisPlayName, name);

        CheckInternetConnection(isConnect =>
        {
            if (isConnect)
            {
                if (!PlayFabClientAPI.IsClientLoggedIn())
                {
                    return;
                }

                var request = new UpdateUserTitleDisplayNameRequest()
                {
                    DisplayName = name
                };

                PlayFabClientAPI.UpdateUserTitleDisplayName(request, result =>
                {
                    currentPlayer.userName = name;
                    SaveObscured(KEY_LOCAL_USER_DATA, JsonUtility.ToJson(currentPlayer));
                    if (done != null)
                        done();
                },
                error => { if (goterror != null) goterror(); });
            }
            else
            {
                currentPlayer.userName = name;
                SaveObscured(KEY_LOCAL_USER_DATA, JsonUtility.ToJson(currentPlayer));
            }

        });
    }

    #region Link To Facebook Account
    /// <summary>
    /// ForceLink tells PlayFab to link the Facebook account even if it is already linked to another
    /// player; success has no handler.
    /// </summary>
    public void LinkToFacebookAccount(string token)
    {
        LinkFacebookAccountRequest request = new LinkFacebookAccountRequest
        {
            AccessToken = token,
            ForceLink = true
        };

        PlayFabClientAPI.LinkFacebookAccount(request, (result) =>
        {
        }, (error) =>
        {
            Debug.Log("Got error LinkFacebookAccount : " + error.ErrorMessage);
        }, null, null);
    }

    #endregion

    #region Save Data
    /// <summary>
    /// Thin wrappers that store int, string and float values in ObscuredPrefs.
    /// </summary>
    public void SaveObscured(string key, int value)
    {
        ObscuredPrefs.SetInt(key, value);
    }
    public void SaveObscured(string key, string value)
    {
        ObscuredPrefs.SetString(key, value);
    }
    public void SaveObscured(string key, float value)
    {
        ObscuredPrefs.SetFloat(key, value);
    }

    /// <summary>
    /// Hàm lấy thông tin data từ server
    /// </summary>
    void GetUserTitleData(string _playfabID)
    {
        // Keys set to null asks for every key of that player's user data.
        GetUserDataRequest request = new GetUserDataRequest()
        {
            PlayFabId = _playfabID,
            Keys = null
        };

        PlayFabClientAPI.GetUserData(request, result =>
        {
            if (result.Data == null || result.Data.Count == 0)
            {
                Debug.Log("No user data available");
            }
            else
            {
                foreach (KeyValuePair<string, UserDataRecord> each in result.Data)
                {
                    if (each.Key.Equals(KEY_USER_INFO))
                    {
                        // Added or overwritten before the event is posted, so
                        // AdditionalInfoLeaderBoard can always index playerInfo with this ID.
                        if (!playerInfo.ContainsKey(_playfabID))
                        {
                            playerInfo.Add(_playfabID, each.Value.Value);
                        }
                        else
                        {
                            playerInfo[_playfabID] = each.Value.Value;
                        }
                        EventDispatcherExtension.PostEvent(this, EventID.GetDataUser, _playfabID);
                    }
                }

            }
        },
        error =>
        {
            Debug.Log(error.ErrorMessage);
        });
    }

    /// <summary>
    /// Hàm lưu thông tin lên server
    /// </summary>
    public void SetUserData(Dictionary<string, string> lstUserData, Action done = null)
    {
        if (!PlayFabClientAPI.IsClientLoggedIn())
        {
            return;
        }

        // Public permission lets other players read these entries, which GetUserTitleData relies
        // on when it loads other players' info.
        UpdateUserDataRequest request = new UpdateUserDataRequest()
        {
            Data = lstUserData,
            Permission = UserDataPermission.Public
        };
        PlayFabClientAPI.UpdateUserData(request, (result) =>
        {
            // ReloadLeaderboard is posted after every successful save, backups included.
            EventDispatcherExtension.PostEvent(this, EventID.ReloadLeaderboard);
            if (done != null)
            {
                done();
            }
        }, (error) => { Debug.Log("Got error setting user data"); });
    }
    #endregion

    /// <summary>
    /// Applies the avatar locally first (event, in-memory player, ObscuredPrefs), then uploads the
    /// publisher data only when online and idAvatar is not -1.
    /// </summary>
    public void UpdateUserData(int idAvatar)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();

        EventDispatcherExtension.PostEvent(this, EventID.ChangeAvatar, idAvatar);

        currentPlayer.userPublisherData.idAvatar = idAvatar;
        SaveObscured(KEY_LOCAL_USER_DATA, JsonUtility.ToJson(currentPlayer));

        CheckInternetConnection(isConnect =>
        {
            if (isConnect)
            {
                if (idAvatar != -1)
                {
                    string json = JsonUtility.ToJson(currentPlayer.userPublisherData);

                    dic.Add(KEY_USER_INFO, json);
                    SetUserData(dic);
                }
            }
        });
    }
    public Sprite GetAvatarPlayer()
    {
        return Singleton<DataCommon>.s_Instance.listAvatar[currentPlayer.userPublisherData.idAvatar];
    }
    /// <summary>
    /// Replaces currentPlayer with the saved JSON only when parsing yields an object.
    /// </summary>
    void SyncToLocal()
    {
        string data = ObscuredPrefs.GetString(KEY_LOCAL_USER_DATA);

        PlayFabUserData dataUpdate = JsonUtility.FromJson<PlayFabUserData>(data);

        if (dataUpdate != null)
        {
            currentPlayer = dataUpdate;
        }
    }

    /// <summary>
    /// Falls back to the PlayFab ID only when currentPlayer is null; an empty userName is returned
    /// as it is.
    /// </summary>
    public string GetNamePlayer()
    {
        if (currentPlayer != null)
        {
            return currentPlayer.userName;
        }
        return accountCustomID;
    }

    /// <summary>
    /// Asynchronous: action runs later from a coroutine on this component, with true when a web
    /// request to a fixed site finishes without error.
    /// </summary>
    public void CheckInternetConnection(Action<bool> action)
    {
        StartCoroutine(_checkInternetConnection((isConnected) => {
            action(isConnected);
        }));
    }
    IEnumerator _checkInternetConnection(Action<bool> action)
    {
        WWW www = new WWW("https://google.com");
        yield return www;
        if (www.error != null)
        {
            action(false);
        }
        else
        {
            action(true);
        }
    }

    /// <summary>
    /// Records a match result: a win adds one win and deltaScore, and a loss adds one loss and
    /// subtracts POINT_SUBS_LOSE. The player is saved locally at once; when online, the score is
    /// submitted, a refresh is requested that the 30-second throttle may skip, and the publisher
    /// data is uploaded.
    /// </summary>
    public void SubmitLeaderboard(bool isWin, int deltaScore, int keyMode)
    {
        // One-time rebuild guarded by KEY_CHANGE_SCORE: 5 wins and 3 losses give 5*3-3 = 12. The
        // flag is then set, so the rebuild does not run again on this device.
        if (!ObscuredPrefs.GetBool(KEY_CHANGE_SCORE, false))
        {
            currentPlayer.userPublisherData.userScore = currentPlayer.userPublisherData.numOfWin * POINT_ADD_WIN - currentPlayer.userPublisherData.numOfLose;
            ObscuredPrefs.SetBool(KEY_CHANGE_SCORE, true);
        }


        if (isWin)
        {
            currentPlayer.userPublisherData.numOfWin++;
            currentPlayer.userPublisherData.userScore += deltaScore;
        }
        else
        {
            currentPlayer.userPublisherData.numOfLose++;
            currentPlayer.userPublisherData.userScore -= POINT_SUBS_LOSE;
        }
        SaveObscured(KEY_LOCAL_USER_DATA, JsonUtility.ToJson(currentPlayer));
        Dictionary<string, string> dic = new Dictionary<string, string>();
        CheckInternetConnection(isConnect =>
        {
            if (isConnect)
            {
                // The statistic name is the mode's display text, the same name
                // GetDataLeaderboardByType reads.
                SubmitScoreToLeaderboard(StringEnum.GetDisplayText<GameMode>((GameMode)keyMode), currentPlayer.userPublisherData.userScore);
                GetDataLeaderboardByType((GameMode)keyMode);
                string json = JsonUtility.ToJson(currentPlayer.userPublisherData);
                dic.Add(KEY_USER_INFO, json);
                SetUserData(dic);
            }
        });
    }

    /// <summary>
    /// Gathers each skin category's backup data, the coin total, the tournament key and the current
    /// player into dataBackUp, stores the JSON under KEY_BACKUP in public user data, and shows a
    /// notification on success; it can also be run from the Inspector context menu.
    /// </summary>
    [ContextMenu("Set up to back up")]
    public void SetUpToBackUp()
    {
        dataBackUp.dataSkinBackUp.ballData = Singleton<DataCommon>.s_Instance.GetSkinByType<BallManager>().GetDataToBackUp();
        dataBackUp.dataSkinBackUp.glassData = Singleton<DataCommon>.s_Instance.GetSkinByType<GlassSkinManager>().GetDataToBackUp();
        dataBackUp.dataSkinBackUp.hatData = Singleton<DataCommon>.s_Instance.GetSkinByType<HatSkinManager>().GetDataToBackUp();
        dataBackUp.dataSkinBackUp.shoeData = Singleton<DataCommon>.s_Instance.GetSkinByType<ShoeSkinManager>().GetDataToBackUp();
        dataBackUp.dataSkinBackUp.headData = Singleton<DataCommon>.s_Instance.GetSkinByType<HeadSkinManager>().GetDataToBackUp();
        dataBackUp.dataSkinBackUp.stadiumData = Singleton<DataCommon>.s_Instance.GetSkinByType<StadiumManager>().GetDataToBackUp();
        dataBackUp.dataSkinBackUp.skillData = Singleton<DataCommon>.s_Instance.GetSkinByType<SkillManager>().GetDataToBackUp();

        dataBackUp.totalCoin = Singleton<LoadSceneManager>.s_Instance.LoadTotalCoin();

        dataBackUp.keyTournament = TournamentController.Instance.CurrentKeyTournament;
        dataBackUp.currentPlayer = PlayFabController.s_Instance.currentPlayer;

        string json = JsonUtility.ToJson(dataBackUp);

        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("KEY_BACKUP", json);

        PlayFabController.s_Instance.SetUserData(dic, () => {

            PanelNotification.Instance.ShowNotification(NotificationType.BackUp);
        });
    }

    /// <summary>
    /// Loads this player's user data: if KEY_BACKUP exists it is parsed and applied, otherwise a
    /// fresh backup is uploaded; with no user data at all the method only logs.
    /// </summary>
    [ContextMenu("Restore Data")]
    public void GetDataRestore()
    {
        GetUserDataRequest request = new GetUserDataRequest()
        {
            PlayFabId = accountCustomID,
            Keys = null
        };

        PlayFabClientAPI.GetUserData(request, result =>
        {
            if (result.Data == null || result.Data.Count == 0)
            {
                Debug.LogError( "No user data available");
            }
            else
            {
                bool hasBackup = false;
                foreach (KeyValuePair<string, UserDataRecord> each in result.Data)
                {
                    if (each.Key.Equals("KEY_BACKUP"))
                    {
                        hasBackup = true;
                    }
                }

                if (hasBackup)
                {
                    foreach (KeyValuePair<string, UserDataRecord> each in result.Data)
                    {
                        if (each.Key.Equals("KEY_BACKUP"))
                        {
                            dataBackUp = JsonUtility.FromJson<DataBackUp>(each.Value.Value);
                            SetDataAfterRestore(dataBackUp);
                        }
                    }
                }
                else
                {
                    SetUpToBackUp();
                }
            }
        },
error =>
{
    Debug.Log(error.ErrorMessage);
});
    }

    /// <summary>
    /// Writes the restored data into each skin manager, the player, the coins and the tournament
    /// key, syncs name and avatar to the server, then loads the Home scene with isLogin cleared.
    /// </summary>
    void SetDataAfterRestore(DataBackUp _dataBackUp)
    {
        Singleton<DataCommon>.s_Instance.GetSkinByType<BallManager>().SetDataRestore(_dataBackUp.dataSkinBackUp.ballData);
        Singleton<DataCommon>.s_Instance.GetSkinByType<StadiumManager>().SetDataRestore(_dataBackUp.dataSkinBackUp.stadiumData);
        Singleton<DataCommon>.s_Instance.GetSkinByType<ShoeSkinManager>().SetDataRestore(_dataBackUp.dataSkinBackUp.shoeData);
        Singleton<DataCommon>.s_Instance.GetSkinByType<HatSkinManager>().SetDataRestore(_dataBackUp.dataSkinBackUp.hatData);
        Singleton<DataCommon>.s_Instance.GetSkinByType<GlassSkinManager>().SetDataRestore(_dataBackUp.dataSkinBackUp.glassData);
        Singleton<DataCommon>.s_Instance.GetSkinByType<HeadSkinManager>().SetDataRestore(_dataBackUp.dataSkinBackUp.headData);
        Singleton<DataCommon>.s_Instance.GetSkinByType<SkillManager>().SetDataRestore(_dataBackUp.dataSkinBackUp.skillData);

        // Name and avatar are sent after the player is replaced so the server matches the restored
        // values.
        currentPlayer = _dataBackUp.currentPlayer;
        SetPlayerDisplayInfo(currentPlayer.userName);
        UpdateUserData(currentPlayer.userPublisherData.idAvatar);

        Singleton<LoadSceneManager>.s_Instance.SaveCoin(_dataBackUp.totalCoin);

        TournamentController.Instance.CurrentKeyTournament = _dataBackUp.keyTournament;

        Singleton<LoadSceneManager>.s_Instance.isLogin = false;
        Singleton<LoadSceneManager>.s_Instance.LoadScene(SceneEnum.Home);
    }

    #endregion
}
