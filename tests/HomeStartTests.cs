/*
 * These tests start the game from the Home scene through the test engine and follow the first run.
 * Each test resets the engine, registers the scenes and loads Home. It then advances simulated
 * time with Engine.Run and drives the UI by object name. WithNetwork either maps the connection
 * check's host to a LocalSite on the loopback address or clears the mapping, so the game's WWW
 * request is answered or fails as if offline. Results are read from PlayFabServer.current, the
 * local user record in ObscuredPrefs and Debug.loggedExceptions.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The start of the game and its first run: Home loads through the engine, the login loading bar,
/// the name and avatar form, the PlayFab login and the connection check behind it.
/// </summary>
public class HomeStartTests
{
    /// <summary>Host of the game's connection check (PlayFabController.CheckInternetConnection).</summary>
    const string CHECK_HOST = "google.com";

    /// <summary>
    /// The scene list is registered before Home is loaded by the name of its enum value.
    /// </summary>
    static void StartGame()
    {
        SceneList.Register();
        SceneManager.LoadScene(SceneEnum.Home.ToString());
    }

    static PlayFabUserData LocalUser()
    {
        // The game keeps a JSON copy of the user under KEY_LOCAL_USER_DATA. The offline test shows
        // this copy holds the name and avatar even when PlayFab got nothing.
        return JsonUtility.FromJson<PlayFabUserData>(ObscuredPrefs.GetString(PlayFabController.KEY_LOCAL_USER_DATA));
    }

    static void Submit(string name, string avatar)
    {
        Assert.True(Engine.Type("inputName", name));
        Assert.True(Engine.Click(avatar));
        Assert.True(Engine.Click("btnSubmit"));
        // Half a second of simulated time lets the submit's handlers run before the caller checks
        // their results.
        Engine.Run(0.5f);
    }

    /// <summary>Runs the test with the connection check answered by a local server, or offline (null).</summary>
    static void WithNetwork(bool online, Action test)
    {
        // The earlier value is saved so the finally block can restore it for tests that run later
        // in the same process.
        string saved = Environment.GetEnvironmentVariable("GAME_WWW_HOSTS");
        // Offline, no site is created and site stays null. site.port is read only when online, and
        // a null variable leaves no host mapped, so the game's WWW check fails at once.
        using (LocalSite site = online ? new LocalSite() : null)
        {
            Environment.SetEnvironmentVariable("GAME_WWW_HOSTS", online ? CHECK_HOST + "=127.0.0.1:" + site.port : null);
            try { test(); }
            finally { Environment.SetEnvironmentVariable("GAME_WWW_HOSTS", saved); }
        }
    }

    [Fact]
    public void LoadingHome_RunsHomeManagerStart_MusicLoginPanelAndFirstTimeSaved()
    {
        Engine.Reset();
        StartGame();
        // One frame is enough for Home's start code to play the background music, show the login
        // panel and save the first-time key.
        Engine.Frame();

        AudioSource music = SoundManager.s_Instance.musicSource;
        Assert.True(music.isPlaying);
        Assert.Equal(SoundType.BG.ToString(), music.clip.name);
        Assert.NotNull(Engine.Find("PanelLogin"));
        Assert.True(ObscuredPrefs.HasKey("FirstTimeEnterGame"));
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void FirstRun_FormAfterLoadingBar_NameAndAvatarReachPlayFab()
    {
        WithNetwork(true, () =>
        {
            Engine.Reset();
            StartGame();
            // At 2 s the loading bar is still up and the form is not yet shown, yet the login has
            // already reached the server.
            Engine.Run(2f);
            Assert.NotNull(Engine.Find("sliderLoading"));
            Assert.Null(Engine.Find("inputName"));
            // Signed in on the platform, so PlayFab logged in by device id.
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, PlayFabServer.current.customId);

            // At 4.5 s in all, the bar is gone and the name form is shown.
            Engine.Run(2.5f);
            Assert.Null(Engine.Find("sliderLoading"));
            Assert.NotNull(Engine.Find("inputName"));

            Submit("Alice", "Avatar3");

            Assert.Equal("Alice", PlayFabServer.current.displayName);
            // The number in the avatar button's name is saved as idAvatar in the user-info data:
            // Avatar3 gives 3.
            Assert.Contains("\"idAvatar\":3", PlayFabServer.current.data[PlayFabController.KEY_USER_INFO].Value);
            Assert.Equal("Alice", LocalUser().userName);
            Assert.Equal(3, LocalUser().userPublisherData.idAvatar);
            Assert.Null(Engine.Find("PanelLogin"));
            Assert.Empty(Debug.loggedExceptions);
        });
    }

    [Fact]
    public void Offline_NameKeptLocal_LaterStartSkipsFormAndKeepsNameAndMusic()
    {
        WithNetwork(false, () =>
        {
            Engine.Reset();
            StartGame();
            // 4.5 s, as in the online test, is enough for the form to be up before submitting.
            Engine.Run(4.5f);
            Submit("Bob", "Avatar2");

            // Offline, nothing reaches the server: it has no display name and no data. The local
            // record still gets the name and the avatar number.
            Assert.Null(PlayFabServer.current.displayName);
            Assert.Empty(PlayFabServer.current.data);
            Assert.Equal("Bob", LocalUser().userName);
            Assert.Equal(2, LocalUser().userPublisherData.idAvatar);

            // The settings toggle turns the music off and saves it.
            Assert.True(Engine.Click("btnSetting"));
            Assert.True(Engine.Click("toggleMusic"));
            Assert.False(ObscuredPrefs.GetBool("StateMusic", true));

            // This second start must find the saved name and music state. It skips the form and
            // shows the loading bar before Home is ready.
            Engine.Restart();
            StartGame();
            Engine.Run(1f);
            Assert.NotNull(Engine.Find("sliderLoading"));
            Engine.Run(4f);
            Assert.Null(Engine.Find("PanelLogin"));
            Assert.Equal("Bob", PlayFabController.s_Instance.GetNamePlayer());
            // The music-off state saved before the restart shows as a volume of 0 and an unticked
            // toggle.
            Assert.Equal(0f, SoundManager.s_Instance.musicSource.volume);
            Assert.True(Engine.Click("btnSetting"));
            Assert.False(Engine.Find("toggleMusic").GetComponent<UnityEngine.UI.Toggle>().isOn);
            Assert.Empty(Debug.loggedExceptions);
        });
    }

    [Fact]
    public void EmptyName_IsNotSent()
    {
        WithNetwork(false, () =>
        {
            Engine.Reset();
            StartGame();
            Engine.Run(4.5f);
            // Offline, the first login keeps the account id as the local name.
            string accountId = PlayFabServer.current.playFabId;
            Assert.Equal(accountId, PlayFabController.s_Instance.GetNamePlayer());

            // An empty name leaves the earlier name in place, both in memory and in the local
            // record, while the avatar choice is still saved (Avatar1 gives 1).
            Submit("", "Avatar1");

            Assert.Equal(accountId, PlayFabController.s_Instance.GetNamePlayer());
            Assert.Equal(accountId, LocalUser().userName);
            Assert.Equal(1, LocalUser().userPublisherData.idAvatar);
            Assert.Empty(Debug.loggedExceptions);
        });
    }
}
