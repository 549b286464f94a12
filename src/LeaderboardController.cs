/*
 * Keeps a per-mode cache of leaderboard rows built from PlayFabController's leaderboard data and
 * keeps it in step with profile events. When ServerLoaded names a mode whose two update flags are
 * both set, it copies entries into that mode's rows and posts LoadLeaderboardData so the view can
 * redraw. GetDataUser, ChangeDisPlayName and ChangeAvatar events patch the avatar, win/lose counts
 * or name in rows matching a PlayFab ID. linePos records, per mode, where a separator line
 * belongs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PlayFab.ClientModels;
using PlayFab;
using DG.Tweening;
using ObserverFramework;
using UnityEngine.UI;

[System.Serializable]
public class ItemDataLeaderboard
{
    /// <summary>
    /// Zero-based rank; the view shows it plus one and uses it to pick the medal and the row
    /// colour.
    /// </summary>
    public int orderIndex = 0;

    public string textName = string.Empty;

    public int totalScore = 0;
    public int numOfWin = 0;
    public int numOfLose = 0;
    public string playfabID = string.Empty;
    public int indexAvatar = -1;

    public ItemDataLeaderboard(int orderIndex, string playfabID, string textName, int totalScore, int indexAvatar)
    {
        this.orderIndex = orderIndex;
        this.textName = textName;
        this.totalScore = totalScore;
        this.playfabID = playfabID;
        this.indexAvatar = indexAvatar;
    }
}

[System.Serializable]
public class ItemTableLeaderboard
{
    public List<ItemDataLeaderboard> listItemData;

    public void Init()
    {
        listItemData = new List<ItemDataLeaderboard>();
        // Each table holds exactly LEADERBOARD_NUM rows so the view can index them in step with
        // its row objects.
        for (int i = 0; i < PlayFabController.LEADERBOARD_NUM; i++)
        {
            ItemDataLeaderboard item = new ItemDataLeaderboard(0, string.Empty, string.Empty, 0, 0);
            listItemData.Add(item);
        }
    }
}

public class LeaderboardController : Singleton<LeaderboardController>
{

    public ItemTableLeaderboard[] listItemLeaderboard;

    public int[] linePos;

    void Start()
    {
        // Holds one line position for each of two modes.
        linePos = new int[2];
        linePos[0] = 0;
        linePos[1] = 0;

        for (int i = 0; i < listItemLeaderboard.Length; i++)
        {
            listItemLeaderboard[i].Init();
        }

        this.RegisterListener(EventID.GetDataUser, AdditionalInfoLeaderBoard);
        this.RegisterListener(EventID.ServerLoaded, GetDataLeaderboard);
        this.RegisterListener(EventID.ChangeDisPlayName, ChangeDisplayName);
        this.RegisterListener(EventID.ChangeAvatar, ChangeAvatar);
    }

    void OnDestroy()
    {
        if (EventDispatcher.HasInstance())
        {
            EventDispatcher.Instance.RemoveListener(EventID.GetDataUser, AdditionalInfoLeaderBoard);
            EventDispatcher.Instance.RemoveListener(EventID.ServerLoaded, GetDataLeaderboard);
            EventDispatcher.Instance.RemoveListener(EventID.ChangeDisPlayName, ChangeDisplayName);
            EventDispatcher.Instance.RemoveListener(EventID.ChangeAvatar, ChangeAvatar);

        }
    }

    void AdditionalInfoLeaderBoard(object param = null)
    {
        string playfabID = (string)param;

        foreach (var itemData in listItemLeaderboard)
        {
            foreach (var item in itemData.listItemData)
            {
                if (item.playfabID.Equals(playfabID))
                {
                    // playerInfo holds per-ID JSON that is parsed into UserPublisherData; only the
                    // avatar and the win/lose counts are copied, not the score.
                    UserPublisherData _userPublisherData = JsonUtility.FromJson<UserPublisherData>(PlayFabController.Instance.playerInfo[playfabID]);

                    item.indexAvatar = _userPublisherData.idAvatar;
                    item.numOfLose = _userPublisherData.numOfLose;
                    item.numOfWin = _userPublisherData.numOfWin;
                }
            }
        }
    }

    void ChangeDisplayName(object param = null)
    {
        string name = (string)param;

        foreach (var itemData in listItemLeaderboard)
        {
            foreach (var item in itemData.listItemData)
            {
                // Rows are matched against accountCustomID, so the local player's row must carry
                // that value as its PlayFab ID.
                if (item.playfabID.Equals(PlayFabController.Instance.accountCustomID))
                {
                    item.textName = name;
                }
            }
        }
    }

    void ChangeAvatar(object param = null)
    {
        int index = (int)param;
        foreach (var itemData in listItemLeaderboard)
        {
            foreach (var item in itemData.listItemData)
            {
                if (item.playfabID == PlayFabController.Instance.accountCustomID)
                {
                    item.indexAvatar = index;
                }
            }
        }
    }

    void GetDataLeaderboard(object param = null)
    {
        int type = (int)param;

        // Ignores modes without a cached table, and calls made before an account ID is known.
        if (type >= listItemLeaderboard.Length || string.IsNullOrEmpty(PlayFabController.Instance.accountCustomID)) return;

        PlayFabLeaderboard data = PlayFabController.Instance.leaderboard[type];

        // Nothing is copied or announced until both update flags of that leaderboard are set, so a
        // partial fetch leaves the old rows in place.
        if (data.isUpdated[0] && data.isUpdated[1])
        {
            StartCoroutine(LoadLeaderboardByType(listItemLeaderboard[type].listItemData, data, type));
            this.PostEvent(EventID.LoadLeaderboardData, type);
        }
    }

    IEnumerator LoadLeaderboardByType(List<ItemDataLeaderboard> list, PlayFabLeaderboard ld, int type)
    {
        List<PlayFabUserData> desLeaderboard = ld.leaderboard;
        List<PlayFabUserData> desLeaderboardAroundUser = ld.leaderboardAroundUser;

        // My copy
        List<PlayFabUserData> leaderboard = new List<PlayFabUserData>();

        // Check if not in Top10
        int indexInTop = ld.currentPlayer.leaderboardID;
        // Reset so that a line from an earlier load is not shown when the player is now in the top
        // list.
        linePos[type] = 0;

        // Uses the plain top list when the player already has a top rank or no positive score;
        // otherwise it takes five top entries followed by the around-user entries. With
        // realAmountLeaderboard 8 the line position becomes 5, so the view lights it on row 5;
        // with only 3 real entries it becomes 3.
        if (indexInTop >= 0 || ld.currentPlayer.score <= 0)
        {
            for (int i = 0; i < PlayFabController.LEADERBOARD_NUM; i++)
            {
                leaderboard.Add(desLeaderboard[i]);
            }
        }
        else
        {
            linePos[type] = Mathf.Min(ld.realAmountLeaderboard, 5);

            for (int i = 0; i < 5; i++)
            {
                leaderboard.Add(desLeaderboard[i]);
            }

            for (int i = 0; i < PlayFabController.LEADERBOARD_AROUND_NUM; i++)
            {
                leaderboard.Add(desLeaderboardAroundUser[i]);
            }
        }

        for (int i = 0; i < PlayFabController.LEADERBOARD_NUM; i++)
        {
            ItemDataLeaderboard itemData = list[i];

            // Only entries with a positive score overwrite the row; the others leave its previous
            // contents untouched.
            if (leaderboard[i].score > 0)
            {
                itemData.textName = leaderboard[i].userName;
                itemData.totalScore = leaderboard[i].score;
                itemData.orderIndex = leaderboard[i].id;
                itemData.playfabID = leaderboard[i].playfabID;
                itemData.indexAvatar = leaderboard[i].userPublisherData.idAvatar;
                itemData.numOfWin = leaderboard[i].userPublisherData.numOfWin;
                itemData.numOfLose = leaderboard[i].userPublisherData.numOfLose;
            }
        }

        // All copying happens before the first yield, so the table is complete when StartCoroutine
        // returns, which is before LoadLeaderboardData is posted.
        yield return null;
    }
}
