/*
 * Drives the Home scene's leaderboard, profile editor and cloud backup through the simulated
 * engine. Each test seeds PlayFabServer accounts with statistics and public user data, reaches the
 * screen by clicking buttons and stepping time, then checks the rows shown, the server's account
 * state and the local prefs. The constructor points the game's web lookups at a local site, and
 * Dispose removes that mapping and puts back the match length that one test shortens. Every test
 * ends by asserting that no exception was logged.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The leaderboard, the profile editor and the backup against the PlayFab stand-in. The game's
/// connection check is answered by a server on this machine (GAME_WWW_HOSTS), except offline.
/// </summary>
public class OnlineTests : IDisposable
{
    /// <summary>
    /// Built once for the class from a new LocalSite's port, so every test maps the same host to
    /// the same local port.
    /// </summary>
    static readonly string s_Hosts = "google.com=127.0.0.1:" + new LocalSite().port;
    /// <summary>
    /// xUnit makes a new instance for each test, so this holds GAME_TIME as it was before that
    /// test, ready for Dispose to restore.
    /// </summary>
    readonly float m_GameTime = GameConfig.GAME_TIME;

    /// <summary>
    /// Runs before every test: the engine is reset, the scenes are registered and the host mapping
    /// is set, so no test sees another's scene objects.
    /// </summary>
    public OnlineTests()
    {
        Engine.Reset();
        SceneList.Register();
        Environment.SetEnvironmentVariable("GAME_WWW_HOSTS", s_Hosts);
    }

    public void Dispose()
    {
        // Passing null deletes the variable from the process environment, which also covers the
        // offline test that had already cleared it.
        Environment.SetEnvironmentVariable("GAME_WWW_HOSTS", null);
        GameConfig.GAME_TIME = m_GameTime;
    }

    [Fact]
    public void LeaderboardShowsTheScoresOfTheAccounts()
    {
        // Rival stores 5 wins and 2 losses for every account, which is where row 0's "5/2" comes
        // from. Alice's avatar argument of 3 gives "Avatar3".
        Rival("Alice", 30, 3);
        Rival("Bob", 20);

        OpenLeaderboard();
        List<ItemLeaderboard> rows = Shown(Rows());

        Assert.Equal(2, rows.Count);
        // Row 0 holds the highest score (30), so it gets rank "1" and the gold medal sprite. Row 1
        // is Bob with 20.
        Assert.Equal(new[] { "1", "Alice", "30", "5/2", "Avatar3", "MedalGold" }, new[] { rows[0].textOrder.text,
            rows[0].textName.text, rows[0].totalScore.text, rows[0].winLose.text, rows[0].avatar.sprite.name, rows[0].medal.sprite.name });
        Assert.Equal(new[] { "2", "Bob", "20" }, new[] { rows[1].textOrder.text, rows[1].textName.text, rows[1].totalScore.text });
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void PlayerOutsideTheTopSeesTopFiveAndFiveAroundAfterTheDivider()
    {
        // Fourteen rivals score 200, 190, … down to 70. With 5 points, the device's account ranks
        // 15th of 15.
        for (int i = 0; i < 14; i++) Rival("Rival" + i, 200 - 10 * i);
        // The account keyed by the device id is the one the test expects the game to mark as the
        // player's row (isMyPlayer).
        PlayFabServer.Account me = PlayFabServer.AddAccount(SystemInfo.deviceUniqueIdentifier);
        me.SetStatistic("ScoreOneMatch", 5);

        OpenLeaderboard();
        List<ItemLeaderboard> rows = Shown(Rows());

        // Ten rows are shown: ranks 1–5, then ranks 11–15, which is the player at 15 and the four
        // ranks above.
        Assert.Equal(new[] { "1", "2", "3", "4", "5", "11", "12", "13", "14", "15" }, rows.ConvertAll(r => r.textOrder.text));
        // Only the fifth row's divider is active, separating rank 5 from rank 11.
        Assert.Equal(new[] { false, false, false, false, true, false, false, false, false, false }, rows.ConvertAll(r => r.objLine.activeSelf));
        Assert.True(rows[9].isMyPlayer);
        // The player's row takes the third entry of backgroundItemColor. The cast lets it compare
        // as a Color.
        Assert.Equal((Color)Object.FindObjectOfType<LoadLeaderboard>().backgroundItemColor[2], rows[9].backgroundColor.color);

        // Back in the top ten, the ten first show without the divider.
        me.SetStatistic("ScoreOneMatch", 155);
        // The game is restarted and the leaderboard reopened so that the changed statistic is
        // fetched again. 155 falls between Rival4's 160 and Rival5's 150, so the player ranks 6th.
        Restart();
        OpenLeaderboard();
        rows = Shown(Rows());

        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" }, rows.ConvertAll(r => r.textOrder.text));
        Assert.DoesNotContain(rows, r => r.objLine.activeSelf);
        // Index 5 is rank 6, the player's place after the raise.
        Assert.Equal(5, rows.FindIndex(r => r.playfabID == me.playFabId));
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void OfflineShowsTheNotice()
    {
        // A rival exists, so the table is missing only because the fetch fails.
        Rival("Alice", 30);
        // Two things are cut here: the host mapping is removed and the server is set offline.
        Environment.SetEnvironmentVariable("GAME_WWW_HOSTS", null);
        PlayFabServer.offline = true;

        OpenLeaderboard();

        // The error notice exists and the table object was never created.
        Assert.NotNull(Engine.Find("loadingError"));
        Assert.Null(Engine.Find("listTableLeaderboard"));
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void NameAndAvatarChangeReachTheRowsAndATakenNameIsRefused()
    {
        // Alice has 5 on the one-match board and 30 on the tournament board. The player has only
        // 10 on the one-match board, so the player leads one tab and Alice leads the other.
        PlayFabServer.Account alice = Rival("Alice", 5);
        alice.SetStatistic("ScoreTournament", 30);
        PlayFabServer.AddAccount(SystemInfo.deviceUniqueIdentifier).SetStatistic("ScoreOneMatch", 10);
        OpenLeaderboard();

        // A Frame after each click that opens a panel comes before that panel's controls are
        // clicked.
        Engine.Click("buttonChangeInfo");
        Engine.Frame();
        Engine.Type("profileInputName", "Zed");
        Engine.Click("profileBtnChangeAvatar");
        Engine.Frame();
        Engine.Click("Avatar4");
        Engine.Click("btnCloseChooseAvatar");
        Engine.Click("profileBtnOK");
        // Half a second of simulated time passes before the rows and the server are checked.
        Engine.Run(0.5f);

        ItemLeaderboard mine = Shown(Rows()).Find(r => r.isMyPlayer);
        Assert.Equal("Zed", mine.textName.text);
        Assert.Equal("Avatar4", mine.avatar.sprite.name);
        Assert.Equal("Zed", PlayFabServer.current.displayName);
        // The avatar id is stored inside the KEY_USER_INFO JSON, so it is matched as a substring.
        Assert.Contains("\"idAvatar\":4", PlayFabServer.current.data[PlayFabController.KEY_USER_INFO].Value);

        Engine.Click("buttonChangeInfo");
        Engine.Frame();
        // "alice" differs from "Alice" only in case, yet the test expects the name to be refused.
        Engine.Type("profileInputName", "alice");
        Engine.Click("profileBtnOK");
        Engine.Run(0.5f);

        // After the refusal the name stays "Zed" in the player's row and on the server.
        Assert.Contains("can't use that name", Engine.Show());
        Assert.Equal("Zed", Shown(Rows()).Find(r => r.isMyPlayer).textName.text);
        Assert.Equal("Zed", PlayFabServer.current.displayName);

        // On the tournament tab Alice holds the player's first row: a new avatar leaves it alone.
        Engine.Click("btnCloseNotification");
        // Click returns whether the button was found, which is asserted here. tabButton1 is the
        // tab where Alice's 30 tournament points rank first.
        Assert.True(Engine.Click("tabButton1"));
        Engine.Run(0.5f);
        Assert.Equal("Alice", Shown(Rows())[0].textName.text);
        Engine.Click("buttonChangeInfo");
        Engine.Frame();
        Engine.Click("profileBtnChangeAvatar");
        Engine.Frame();
        Engine.Click("Avatar2");
        Engine.Click("btnCloseChooseAvatar");
        Engine.Click("profileBtnOK");
        // The player's own avatar becomes Avatar2 at once.
        Assert.Equal("Avatar2", PlayFabController.s_Instance.GetAvatarPlayer().name);
        // Row 0 is Alice's, so it keeps the avatar 0 that Rival gave her.
        Assert.Equal("Avatar0", Shown(Rows())[0].avatar.sprite.name);
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void TwoWinsInARowReachTheRowAndTheSavedPlayer()
    {
        // A half-second match lets two wins fit in the test. Dispose restores the length.
        GameConfig.GAME_TIME = 0.5f;
        SceneManager.LoadScene("Home");
        Engine.Run(1);
        // These clicks lead from Home into a one-match game. The button name is the failure
        // message, so a missing button is named.
        foreach (string button in new[] { "btnPlayOneMatch", "btnChooseChar1", "btnOK", "btnLevel0", "btnContinue" })
        {
            Assert.True(Engine.Click(button), button);
            Engine.Frame();
        }
        for (int match = 0; match < 2; match++)
        {
            GameController game = GameController.s_Instance;
            // Waits up to 600 frames for the match to start.
            for (int i = 0; i < 600 && !game.isGameStart; i++) Engine.Frame();
            // The player's score label is set to "1" directly. The test relies on the match ending
            // as a win once the half second is over, since it later expects 2 wins and 0 losses.
            GamePlayUI.s_Instance.textScore[(int)game.playerField].text = "1";
            // The game asks the board again after 30 s: the second win comes later than that.
            Engine.Run(match == 0 ? 31f : 2f);
            // The first match is replayed and the second returns Home.
            Assert.True(Engine.Click(match == 0 ? "btnPlayAgain" : "btnHome"));
            Engine.Run(1f);
        }
        Assert.True(Engine.Click("btnLeaderboard"));
        Engine.Run(1);

        ItemLeaderboard mine = Shown(Rows()).Find(r => r.isMyPlayer);
        // Each win adds one point, giving a total of "2" and a record of "2/0".
        Assert.Equal(new[] { "2", "2/0" }, new[] { mine.totalScore.text, mine.winLose.text });
        // The same result must also be saved locally: the JSON in PlayerPrefs under
        // KEY_LOCAL_USER_DATA is parsed and checked for 2 wins and 2 points.
        UserPublisherData saved = JsonUtility.FromJson<PlayFabUserData>(PlayerPrefs.GetString(PlayFabController.KEY_LOCAL_USER_DATA)).userPublisherData;
        Assert.Equal(new[] { 2, 2 }, new[] { saved.numOfWin, saved.userScore });
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void BackupIsRestoredAfterTheLocalDataIsCleared()
    {
        // The device's account has to exist on the server before the backup can be stored there.
        PlayFabServer.AddAccount(SystemInfo.deviceUniqueIdentifier).SetStatistic("ScoreOneMatch", 10);
        SceneManager.LoadScene("Home");
        Engine.Run(1);
        // These values are what the backup should carry: head skin 6 unlocked, 700 coins and
        // tournament key 1.
        HeadSkinManager heads = DataCommon.Instance.GetSkinByType<HeadSkinManager>();
        heads.GetData(6).IsUnlocked = true;
        LoadSceneManager.Instance.SaveCoin(700);
        TournamentController.Instance.CurrentKeyTournament = 1;

        OpenProfile();
        Engine.Type("profileInputName", "Zed");
        Engine.Click("profileBtnChangeAvatar");
        Engine.Frame();
        Engine.Click("Avatar3");
        Engine.Click("btnCloseChooseAvatar");
        Engine.Click("profileBtnOK");
        Engine.Run(0.5f);
        Engine.Click("buttonChangeInfo");
        Engine.Frame();
        Engine.Click("btnBackUp");
        Engine.Run(0.5f);
        Assert.Contains("BackUp success", Engine.Show());
        // The backup is stored in the account's user data under "KEY_BACKUP", as JSON that
        // includes the name.
        Assert.Contains("\"userName\":\"Zed\"", PlayFabServer.current.data["KEY_BACKUP"].Value);

        // Coins, name and avatar change after the backup, then the local data is lost.
        LoadSceneManager.Instance.SaveCoin(5);
        Engine.Type("profileInputName", "Max");
        Engine.Click("profileBtnChangeAvatar");
        Engine.Frame();
        Engine.Click("Avatar6");
        Engine.Click("btnCloseChooseAvatar");
        Engine.Click("profileBtnOK");
        Engine.Run(0.5f);
        Assert.Equal("Max", PlayFabServer.current.displayName);
        // Deleting every pref before the restart wipes the local save. The two asserts after
        // loading confirm 0 coins and a locked skin.
        PlayerPrefs.DeleteAll();
        Restart();
        SceneManager.LoadScene("Home");
        Engine.Run(1);
        Assert.Equal(0, LoadSceneManager.Instance.LoadTotalCoin());
        Assert.False(DataCommon.Instance.GetSkinByType<HeadSkinManager>().GetData(6).IsUnlocked);

        OpenProfile();
        Engine.Click("btnRestore");
        Engine.Run(1);

        // A successful restore closes the profile panel.
        Assert.Null(Engine.Find("panelChangeInfo"));
        Assert.Equal(700, LoadSceneManager.Instance.LoadTotalCoin());
        Assert.True(DataCommon.Instance.GetSkinByType<HeadSkinManager>().GetData(6).IsUnlocked);
        Assert.Equal(1, TournamentController.Instance.CurrentKeyTournament);
        // The server name goes back to the backed-up "Zed", even though "Max" was set after the
        // backup.
        Assert.Equal("Zed", PlayFabServer.current.displayName);
        // More than 30 s later the leaderboard asks the server again, the player's public info too.
        Engine.Run(30);
        Assert.True(Engine.Click("btnLeaderboard"));
        Engine.Run(1);
        Assert.Equal("Avatar3", Shown(Rows()).Find(r => r.isMyPlayer).avatar.sprite.name);
        // The avatar id 3 also comes from the backup.
        Assert.Equal(3, PlayFabController.s_Instance.currentPlayer.userPublisherData.idAvatar);
        Assert.Empty(Debug.loggedExceptions);
    }

    /// <summary>
    /// OpenProfile assumes the Home scene is already running.
    /// </summary>
    static void OpenProfile()
    {
        Assert.True(Engine.Click("btnLeaderboard"));
        Engine.Run(0.5f);
        Assert.True(Engine.Click("buttonChangeInfo"));
        Engine.Frame();
    }

    /// <summary>Starts Home, waits for the sign-in and opens the leaderboard.</summary>
    static void OpenLeaderboard()
    {
        SceneManager.LoadScene("Home");
        Engine.Run(1);
        Assert.True(Engine.Click("btnLeaderboard"));
        Engine.Run(1);
    }

    /// <summary>
    /// Returns the row list of the first TableLeaderboard found. That list can hold inactive rows,
    /// which Shown filters out.
    /// </summary>
    static List<ItemLeaderboard> Rows() => Object.FindObjectOfType<TableLeaderboard>().listItemsLeadboard;

    static List<ItemLeaderboard> Shown(List<ItemLeaderboard> rows) => rows.FindAll(r => r.gameObject.activeSelf);

    /// <summary>The game restarted: objects gone, prefs and the PlayFab server kept.</summary>
    static void Restart()
    {
        Engine.Restart();
        SceneList.Register();
    }

    /// <summary>Another player with a score on the one-match board and public info (wins 5, losses 2).</summary>
    static PlayFabServer.Account Rival(string name, int score, int avatar = 0)
    {
        // The "rival-" prefix keeps these ids apart from the device id.
        PlayFabServer.Account account = PlayFabServer.AddAccount("rival-" + name);
        account.displayName = name;
        account.SetStatistic("ScoreOneMatch", score);
        account.data[PlayFabController.KEY_USER_INFO] = new UserDataRecord
        {
            Value = JsonUtility.ToJson(new UserPublisherData(avatar, 5, 2, score)),
            Permission = UserDataPermission.Public
        };
        return account;
    }
}
