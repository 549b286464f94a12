/*
 * Leaderboard screen that shows the cached rows for the selected mode tab. On enable it checks
 * connectivity through PlayFabController and either logs in or switches to the error view.
 * Choosing a tab asks PlayFabController for that mode's data and draws from
 * LeaderboardController's table, and a LoadLeaderboardData event for the current tab redraws it.
 * Other events update the local player's avatar, name and win/lose text in place and toggle the
 * loading and error overlays.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using PlayFab;
using ObserverFramework;
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class LoadLeaderboard : UIController
{
    public GameObject panelLoading;
    public GameObject loadingError;

    public UIController panelChangeInfo;
    public TableLeaderboard listTableLeaderboard;

    public UITabButton[] tabButton;
    public Sprite[] tabSprite;
    public Sprite[] medalsForPlayer;
    public Color32[] textColor;
    public Color32[] backgroundItemColor;
    public Image imageAvatar;
    public Button buttonChangeInfo;


    /// <summary>
    /// Index of the selected tab; it also serves as the GameMode and as the table index in
    /// LeaderboardController.
    /// </summary>
    int m_Currenttab = 0;
    int m_IndexTableLeaderboard = 0;

    /// <summary>
    /// Avatar sprites, indexed by the avatar ids stored in rows; set in OnEnable.
    /// </summary>
    Sprite[] m_ListAvatar;

    void OnEnable()
    {
        m_ListAvatar = DataCommon.Instance.listAvatar;
        buttonChangeInfo.onClick.AddListener(OpenPanelChangeInfo);
        imageAvatar.sprite = PlayFabController.Instance.GetAvatarPlayer();

        PlayFabController.Instance.CheckInternetConnection((isConnect) =>
        {
            if (isConnect)
            {
                Login();
            }
            else
            {
                LoadErrorLeaderboard();
                return;
            }
        });

        ShowPanel();
    }

    void Start()
    {
        this.RegisterListener(EventID.ReloadLeaderboard, ReloadLeaderboard);
        this.RegisterListener(EventID.GetDataUser, AdditionalInfoLeaderBoard);
        this.RegisterListener(EventID.LoadLeaderboardData, LoadedLeaderboard);
        this.RegisterListener(EventID.ChangeAvatar, ChangeAvatar);
        this.RegisterListener(EventID.ServerLoading, LoadingLeaderboard);
        this.RegisterListener(EventID.ServerError, LoadErrorLeaderboard);
        this.RegisterListener(EventID.ChangeDisPlayName, SetDisplayName);
        this.RegisterListener(EventID.ShowLoading, ShowLoading);
        // Init runs after the listeners are registered, so events posted during the first tab
        // selection already reach this panel.
        Init();
    }

    void OnDestroy()
    {
        if (EventDispatcher.HasInstance())
        {
            EventDispatcher.Instance.RemoveListener(EventID.ReloadLeaderboard, ReloadLeaderboard);
            EventDispatcher.Instance.RemoveListener(EventID.GetDataUser, AdditionalInfoLeaderBoard);
            EventDispatcher.Instance.RemoveListener(EventID.LoadLeaderboardData, LoadedLeaderboard);
            EventDispatcher.Instance.RemoveListener(EventID.ChangeAvatar, ChangeAvatar);
            EventDispatcher.Instance.RemoveListener(EventID.ServerLoading, LoadingLeaderboard);
            EventDispatcher.Instance.RemoveListener(EventID.ServerError, LoadErrorLeaderboard);
            EventDispatcher.Instance.RemoveListener(EventID.ChangeDisPlayName, SetDisplayName);
            EventDispatcher.Instance.RemoveListener(EventID.ShowLoading, ShowLoading);
        }
    }

    void OnDisable()
    {
        buttonChangeInfo.onClick.RemoveListener(OpenPanelChangeInfo);
    }
    void Init()
    {
        // The table creates LEADERBOARD_NUM row objects, which stay hidden until a draw shows
        // those with a positive score.
        listTableLeaderboard.amount = PlayFabController.LEADERBOARD_NUM;
        listTableLeaderboard.Init();
        List<ItemLeaderboard> listItems = listTableLeaderboard.listItemsLeadboard;
        for (int i = 0; i < PlayFabController.LEADERBOARD_NUM; i++)
        {
            listItems[i].gameObject.SetActive(false);
        }

        ChooseTableLeaderboard(m_Currenttab);
    }

    void ShowPanel()
    {
        string nameServer = PlayFabController.Instance.currentPlayer.userName;

        if (nameServer.Equals(PlayFabController.Instance.accountCustomID))
        {
            return;
        }
    }

    void Login()
    {
        listTableLeaderboard.gameObject.SetActive(true);
        SetTextWhenLostConnect(false);
        PlayFabController.Instance.Login(null, null);
    }

    public void ChooseTableLeaderboard(int index = 0)
    {
        // Resets every tab to the normal sprite and marks only the chosen one, then requests data
        // and draws whatever is cached now; LoadedLeaderboard also hides the loading overlay.
        ShowLoading(true);

        for (int i = 0; i < tabButton.Length; i++)
        {
            tabButton[i].ChangeTab(tabSprite[0], false);
        }

        tabButton[index].ChangeTab(tabSprite[1], true);

        // The tab index is cast straight to GameMode, so tab order must match the enum order.
        PlayFabController.Instance.GetDataLeaderboardByType((GameMode)index);

        m_Currenttab = index;

        SoundManager.Instance.PlayOnShoot(SoundType.MenuTap);

        // Draws the cached rows at once; a later LoadLeaderboardData for this tab redraws them
        // with fresh data.
        LoadedLeaderboard(index);
    }

    void AdditionalInfoLeaderBoard(object param = null)
    {
        string playfabId = (string)param;

        foreach (var item in listTableLeaderboard.listItemsLeadboard)
        {
            if (item.playfabID.Equals(playfabId))
            {
                // Both counts come from the JSON in PlayFabController.playerInfo, parsed once for
                // each count.
                item.winLose.text = GetDataUser(playfabId).numOfWin + "/" + GetDataUser(playfabId).numOfLose;
            }
        }
    }
    void ReloadLeaderboard(object param = null)
    {
        ShowLoading(true);
        ChooseTableLeaderboard(m_Currenttab);
    }

    void ChangeAvatar(object param = null)
    {
        int index = (int)param;
        // Updates the header avatar and every row marked as the local player, then hides the
        // loading overlay.
        Sprite ava = m_ListAvatar[index];

        imageAvatar.sprite = ava;

        if (listTableLeaderboard.listItemsLeadboard!=null)
        {
            for (int i = 0; i < listTableLeaderboard.listItemsLeadboard.Count; i++)
            {
                if (listTableLeaderboard.listItemsLeadboard[i].isMyPlayer)
                {
                    listTableLeaderboard.listItemsLeadboard[i].avatar.sprite = ava;
                }
            }
            ShowLoading(false);
        }
    }

    void SetDisplayName(object param = null)
    {
        // Rewrites only the rows marked isMyPlayer in the last draw, then hides the loading
        // overlay.
        string name = (string)param;

        if (listTableLeaderboard.listItemsLeadboard != null)
        {
            for (int i = 0; i < listTableLeaderboard.listItemsLeadboard.Count; i++)
            {
                if (listTableLeaderboard.listItemsLeadboard[i].isMyPlayer)
                {
                    listTableLeaderboard.listItemsLeadboard[i].textName.text = name;
                }
            }
            ShowLoading(false);
        }
    }

    void ShowLoading(object param = null)
    {
        // param must be a boxed bool; it shows or hides the loading overlay directly.
        bool isLoading = (bool)param;

        panelLoading.SetActive(isLoading);
    }
    void LoadingLeaderboard(object param = null)
    {
        // Acts only while the table is visible; once an error has hidden it, loading events leave
        // the error view in place.
        if (!listTableLeaderboard.gameObject.activeSelf) return;
        listTableLeaderboard.gameObject.SetActive(true);
        SetTextWhenLostConnect(false);
        ShowLoading(true);
    }

    void LoadErrorLeaderboard(object param = null)
    {
        // Also needs the table to be visible, so repeated errors switch the view only once.
        if (!listTableLeaderboard.gameObject.activeSelf) return;
        listTableLeaderboard.gameObject.SetActive(false);
        SetTextWhenLostConnect(true);
    }

    void LoadedLeaderboard(object param = null)
    {
        int type = (int)param;

        // Data for another mode is not drawn, but the overlay is hidden either way.
        if (type == m_Currenttab)
        {
            LoadLeaderboardByType(listTableLeaderboard.listItemsLeadboard, type);
        }

        ShowLoading(false);
    }

    void SetTextWhenLostConnect(bool value)
    {
        if (loadingError != null)
        {
            loadingError.SetActive(value);

            // The overlay is hidden when the error text appears; hiding the error text leaves the
            // overlay as it is.
            if (value)
            {
                ShowLoading(false);
            }
        }
    }

    void OpenPanelChangeInfo()
    {
        if (panelChangeInfo != null)
        {
            panelChangeInfo.OpenPanel();
        }
    }

    public void CheckInternetConnection(System.Action<bool> action)
    {
        StartCoroutine(_checkInternetConnection((isConnected) =>
        {
            action(isConnected);
        }));

    }

    IEnumerator _checkInternetConnection(System.Action<bool> action)
    {
        // Any request error is reported as no connection, and a request without error as
        // connected.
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

    void LoadLeaderboardByType(List<ItemLeaderboard> list, int type)
    {
        // Reads the mode's table filled by LeaderboardController; both the list and the table need
        // at least LEADERBOARD_NUM entries.
        ItemTableLeaderboard data = LeaderboardController.Instance.listItemLeaderboard[type];

        for (int i = 0; i < PlayFabController.LEADERBOARD_NUM; i++)
        {

            // Rows without a positive score are hidden and skipped, so their other fields keep
            // older values.
            list[i].gameObject.SetActive(data.listItemData[i].totalScore > 0);

            if (data.listItemData[i].totalScore <= 0)
            {
                continue;
            }

            // Every shown row clears its line first; the line is turned back on below only at the
            // stored position.
            list[i].objLine.SetActive(false);

            list[i].playfabID = data.listItemData[i].playfabID;

            list[i].winLose.text = GetDataUser(list[i].playfabID).numOfWin + "/" + GetDataUser(list[i].playfabID).numOfLose;

            // orderIndex is zero-based: rank 0 is shown as 1.
            list[i].textOrder.text = (data.listItemData[i].orderIndex + 1).ToString();

            list[i].textName.text = data.listItemData[i].textName;

            list[i].totalScore.text = data.listItemData[i].totalScore.ToString();
            //Reset text normal
            list[i].ChangeColorText(textColor[0]);

            list[i].avatar.sprite = m_ListAvatar[data.listItemData[i].indexAvatar];


            // Ranks below the number of medal sprites get a medal; with three sprites, ranks 0 to
            // 2 show one and rank 3 does not.
            if (data.listItemData[i].orderIndex < medalsForPlayer.Length)
            {
                list[i].medal.gameObject.SetActive(true);
                list[i].medal.sprite = medalsForPlayer[data.listItemData[i].orderIndex];
            }
            else
            {
                list[i].medal.gameObject.SetActive(false);
            }

            //Check if local player in Top10
            list[i].backgroundColor.color = backgroundItemColor[data.listItemData[i].orderIndex % 2];
            // Other rows alternate between the first two background colours by rank parity; the
            // flag is reset on each draw so only the matching row stays marked.
            list[i].isMyPlayer = false;

            // The local player's row gets the third background colour and the second text colour.
            if (data.listItemData[i].playfabID.Equals(PlayFabController.Instance.accountCustomID))
            {
                list[i].backgroundColor.color = backgroundItemColor[2];
                list[i].ChangeColorText(textColor[1]);

                list[i].isMyPlayer = true;

                // Shows the local name and avatar in place of the cached ones, so a change appears
                // before the server refreshes.
                list[i].textName.text = PlayFabController.Instance.GetNamePlayer();
                list[i].avatar.sprite = PlayFabController.Instance.GetAvatarPlayer();

            }

            //if in Top10 but not in top5, then show line
            int linePos = LeaderboardController.Instance.linePos[type];
            // linePos counts rows from one, so linePos 5 lights the line on list[4]; it is set
            // again for each shown row, with the same result.
            if (linePos > 0 && m_Currenttab == type && data.listItemData[i].totalScore > 0)
            {
                list[linePos-1].objLine.SetActive(true);
            }

        }
    }

    UserPublisherData GetDataUser(string playFabID)
    {
        // Unknown IDs yield an all-zero record, so their win/lose text shows 0/0.
        if (PlayFabController.Instance.playerInfo.ContainsKey(playFabID))
        {
            return JsonUtility.FromJson<UserPublisherData>(PlayFabController.Instance.playerInfo[playFabID]);
        }
        return new UserPublisherData(0, 0, 0, 0);

    }
}
