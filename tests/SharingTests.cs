/*
 * Covers screenshot sharing to Facebook, the offline share notice, both rating prompts, the
 * promotion popup fed from a local web site, and the Home page links. Every test starts through
 * Start, which resets the engine, registers the scenes, loads one scene and runs half a second.
 * FinishMatch then adds a Game scene ended by calling ShowPanelGameOver directly. Checks read the
 * lists the engine records, such as posted photos, shown ads, opened URLs and shares, along with
 * the prefs counters. Counts are taken before each action so that earlier entries do not matter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Sharing, links, the rating prompts and the promotion popup.</summary>
public class SharingTests
{
    /// <summary>
    /// Reset comes before loading, so each test gets fresh scenes.
    /// </summary>
    static void Start(string scene)
    {
        Engine.Reset();
        SceneList.Register();
        SceneManager.LoadScene(scene);
        Engine.Run(0.5f);
    }

    /// <summary>Home first (the persistent managers), then a match, ended as GameController ends it.</summary>
    static void FinishMatch()
    {
        Start("Home");
        SceneManager.LoadScene("Game");
        Engine.Run(1f);
        // Opening the game-over panel directly skips playing the match.
        GamePlayUI.Instance.ShowPanelGameOver();
        Engine.Frame();
    }

    [Fact]
    public void ShareScreenshotPostsThePhotoAndMessageToFacebook()
    {
        FinishMatch();
        // The count is taken first because postedPhotos may already hold earlier posts.
        int posted = FB.postedPhotos.Count;
        Engine.Click("btnShare");
        Engine.Run(0.1f);
        // The shutter object is present 0.1 s after the click and gone by 0.3 s.
        Assert.NotNull(Engine.Find("shutter"));
        Engine.Run(0.2f);
        Assert.Null(Engine.Find("shutter"));
        // Sharing leaves the current token holding the publish_actions permission.
        Assert.Contains("publish_actions", AccessToken.CurrentAccessToken.Permissions);

        Assert.True(Engine.Type("textInput", "Beat the CPU 3-1!"));
        Engine.Click("btnShareFacebook");
        Assert.Equal(posted + 1, FB.postedPhotos.Count);
        Assert.Equal("Beat the CPU 3-1!", FB.postedPhotos[posted].message);
        // The first two bytes, 0xFF 0xD8, are the JPEG start-of-image marker, so the photo was
        // posted as JPEG.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, FB.postedPhotos[posted].image[..2]);
        Assert.Null(Engine.Find("panelDialog"));
        // The success notice appears about a second after posting.
        Engine.Run(1.1f);
        Assert.Equal("Share image to your Facebook successfully", Engine.Find("textNotification").GetComponent<Text>().text);
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void OfflineShareFromThePauseOnlyShowsTheNotice()
    {
        Start("Home");
        SceneManager.LoadScene("Game");
        Engine.Run(3.5f);
        int posted = FB.postedPhotos.Count;
        Transform notice = Engine.Find("panelNotification").transform;
        // The notice's y position is recorded so the test can check that it moves down by 100.
        float top = notice.localPosition.y;
        Engine.Click("btnPause");
        Engine.Frame();
        Assert.NotNull(Engine.Find("buttonShare"));
        Application.internetReachability = NetworkReachability.NotReachable;
        // The finally block puts reachability back even if Click throws.
        try { Engine.Click("buttonShare"); }
        finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
        Engine.Click("btnResume");
        Engine.Run(1.1f);

        Assert.Equal("Please check your internet connection", Engine.Find("textNotification").GetComponent<Text>().text);
        // Compared to one decimal place.
        Assert.Equal(top - 100f, notice.localPosition.y, 1);
        Assert.Null(Engine.Find("shutter"));
        Assert.Null(Engine.Find("panelDialog"));
        Assert.Equal(posted, FB.postedPhotos.Count);
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void TenthFinishedGameAsksForARatingAndCancelShowsAnAd()
    {
        Start("Home");
        // The counter is preset to 9, so the match finished here is the tenth. That opens
        // panelRateUs, and cancelling shows a "video" ad and resets the counter to 0.
        ObscuredPrefs.SetInt("CoutGameFinish", 9);
        SceneManager.LoadScene("Game");
        Engine.Run(1f);
        GamePlayUI.Instance.ShowPanelGameOver();
        Engine.Frame();
        Assert.NotNull(Engine.Find("panelRateUs"));
        int ads = Advertisement.shown.Count;
        Engine.Click("buttonCancel");
        Assert.Equal("video", Advertisement.shown[ads]);
        Assert.Null(Engine.Find("panelRateUs"));
        Assert.Equal(0, ObscuredPrefs.GetInt("CoutGameFinish"));
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void RatePromptShowsAtTheThirdPlay_LaterAsksAgain_NoNever()
    {
        Start("Home");
        Engine.Click("btnPlayOneMatch");
        Engine.Click("btnPlayOneMatch");
        Engine.Run(0.1f);
        Assert.Null(Engine.Find("PopupRateUs"));
        // Two plays leave the counter at 2 with no prompt. The third play brings it up.
        Assert.Equal(2, PlayerPrefs.GetInt("NUMOFLEVELPLAYED"));

        Engine.Click("btnPlayOneMatch");
        Engine.Run(1.2f);
        Assert.NotNull(Engine.Find("PopupRateUs"));

        Engine.Click("RateUs.btnLater");
        Engine.Run(1.2f);
        Assert.Null(Engine.Find("PopupRateUs"));
        // "Later" sets the counter to -9. One more each play means twelve plays bring it back to
        // 3, so after eleven there is no prompt and the twelfth shows it.
        Assert.Equal(-9, PlayerPrefs.GetInt("NUMOFLEVELPLAYED"));

        // Postponed: it comes back twelve plays on.
        for (int i = 0; i < 11; i++) Engine.Click("btnPlayOneMatch");
        Engine.Run(1.2f);
        Assert.Null(Engine.Find("PopupRateUs"));
        Engine.Click("btnPlayOneMatch");
        Engine.Run(1.2f);
        Assert.NotNull(Engine.Find("PopupRateUs"));
        Engine.Click("RateUs.btnNo");
        Engine.Run(1.2f);
        // "No" leaves the counter at -10.
        Assert.Equal(-10, PlayerPrefs.GetInt("NUMOFLEVELPLAYED"));

        // Refused: the counter stays and the prompt never comes back, after a restart too.
        Engine.Restart();
        SceneList.Register();
        SceneManager.LoadScene("Home");
        for (int i = 0; i < 4; i++) Engine.Click("btnPlayOneMatch");
        Engine.Run(1.2f);
        Assert.Null(Engine.Find("PopupRateUs"));
        Assert.Equal(-10, PlayerPrefs.GetInt("NUMOFLEVELPLAYED"));
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void PromotionDropsThisGameAndOthersNotOnThePlatform()
    {
        // The 6-pixel width is what identifies the downloaded image in the popup.
        Texture2D picture = new Texture2D(6, 3);
        // The list holds four games: this app's Android id, one with no Android id, one whose iOS
        // id equals Promotion.PRODUCT_ID_IOS, and an Android-only one. Only the last is expected
        // to be offered.
        string list = "{\"enable\":true,\"games\":[" +
            Game("this", Application.identifier, "id.this.ios") +
            "," + Game("ios-only", "", "id.other.ios") +
            "," + Game("this-on-ios", "id.old.android", Promotion.PRODUCT_ID_IOS) +
            "," + Game("android-only", "id.other.android", "") + "]}";
        // The site serves just the list and the one image the remaining game needs.
        var files = new Dictionary<string, byte[]>
        {
            { "/games.json", Encoding.UTF8.GetBytes(list) },
            { "/android-only.jpg", picture.EncodeToJPG() },
        };
        using (LocalSite server = new LocalSite(files))
        {
            // Points the promotion host at this server's port, only while Home starts.
            Environment.SetEnvironmentVariable("GAME_WWW_HOSTS", "promo.example.com=localhost:" + server.port);
            try
            {
                Start("Home");
                Engine.Run(1.2f);
            }
            finally { Environment.SetEnvironmentVariable("GAME_WWW_HOSTS", null); }
        }

        Assert.NotNull(Engine.Find("PopupPromotion"));
        Assert.Equal(6, Engine.Find("imagePromo").GetComponent<Image>().sprite.texture.width);
        Engine.Click("Promotion.btnYes");
        // "Yes" opens the store page of android-only and nothing else.
        Assert.Equal(new[] { "market://details?id=id.other.android" }, Application.openedURLs);
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void HomeLinksOpenTheirPagesAndShareHandsTheGameToTheShareSheet()
    {
        Start("Home");
        // Each link must be found. Three of them open pages, and ShareButton hands text to the
        // share sheet.
        foreach (string link in new[] { "FacebookButton", "LikeButton", "MoreGameButton", "ShareButton" })
            Assert.True(Engine.Click(link));
        Assert.Equal(new[] { "https://www.facebook.com/SelleNex", "market://details?id=" + Application.identifier,
            "https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID" }, Application.openedURLs);
        Assert.Equal(Application.productName + " | https://play.google.com/store/apps/details?id=" + Application.identifier + " | ",
            SocialConnector.SocialConnector.shares[^1]);
        Assert.Empty(Debug.loggedExceptions);
    }

    /// <summary>
    /// Builds one game's JSON by concatenation, using the same image URL for portrait, landscape
    /// and icon. The parts are not escaped, so names must need no escaping.
    /// </summary>
    static string Game(string name, string android, string ios)
    {
        string image = "http://promo.example.com/" + name + ".jpg";
        return "{\"name\":\"" + name + "\",\"android_id\":\"" + android + "\",\"ios_id\":\"" + ios +
            "\",\"image_portrait\":\"" + image + "\",\"image_landscape\":\"" + image + "\",\"image_icon\":\"" + image + "\"}";
    }
}
