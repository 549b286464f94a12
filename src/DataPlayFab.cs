/*
 * Serializable records for PlayFab-backed player data. UserPublisherData holds an avatar index and
 * win, lose and score counters. PlayFabUserData wraps a name, PlayFab ID and score with one of
 * those records. PlayFabLeaderboard keeps a top list and an around-user list plus update flags.
 */
using UnityEngine;
using System.Collections.Generic;
using PlayFab.ClientModels;

[System.Serializable]
public class UserPublisherData
{
    public int idAvatar = 0;
    public int numOfWin = 0;
    public int numOfLose = 0;
    public int userScore = 0;

    public UserPublisherData(int _idAvatar, int _numOfWin, int _numOfLose, int _userScore)
    {
        idAvatar = _idAvatar;
        numOfWin = _numOfWin;
        numOfLose = _numOfLose;
        userScore = _userScore;
    }
}

[System.Serializable]
public class PlayFabUserData
{
    public string userName = string.Empty;
    public string playfabID = string.Empty;
    /// <summary>
    /// -1 marks an unfilled entry; leaderboard code treats any score of zero or less as empty.
    /// </summary>
    public int score = -1;
    public int id = -1;

    public int leaderboardID = -1;
    public int leaderboardAroundUserID = -1;

    public UserPublisherData userPublisherData;

    public PlayFabUserData(string Name, string PlayfabID, int ID, int Score, int IdAvatar , int NumOfWin , int NumOfLose)
    {
        userName = Name;
        playfabID = PlayfabID;
        score = Score;
        id = ID;
        // userScore always starts at 0 here; the Score argument goes to score instead.
        userPublisherData = new UserPublisherData(IdAvatar, NumOfWin, NumOfLose, 0);
    }
}

[System.Serializable]
public class PlayFabLeaderboard
{
    public string name = string.Empty;
    public int id;

    public List<PlayFabUserData> leaderboard;
    public List<PlayFabUserData> leaderboardAroundUser;
    public PlayFabUserData currentPlayer;
    public int realAmountLeaderboard;
    public int realAmountLeaderboardAroundUser;
    public int amount;


    public float lastTimeUpdate = -9999;

    /// <summary>
    /// Two flags that LeaderboardController needs to be true together before it copies any entries.
    /// </summary>
    public bool[] isUpdated;

    public void Init()
    {

        leaderboard = new List<PlayFabUserData>();
        leaderboardAroundUser = new List<PlayFabUserData>();
        currentPlayer = new PlayFabUserData(string.Empty, string.Empty, 0, -1,0,0,0);

        isUpdated = new bool[2];

        // Prefills amount placeholder entries in both lists, with ids 0 to amount-1 and score -1,
        // so index reads succeed before server data arrives.
        for (int i = 0; i < amount; i++)
        {
            PlayFabUserData leaderboardItem = new PlayFabUserData(string.Empty, string.Empty, i, -1,0,0,0);
            leaderboard.Add(leaderboardItem);

            PlayFabUserData leaderboardItemAroundUser = new PlayFabUserData(string.Empty, string.Empty, i, -1,0,0,0);
            leaderboardAroundUser.Add(leaderboardItemAroundUser);
        }

        lastTimeUpdate = -9999;
        isUpdated[0] = false;
        isUpdated[1] = false;
    }
}
