/*
 * Exercises the Home shop: buying with coins, the not-enough-coins path to the coin panel and its
 * rewarded video, using, removing and previewing skins, the interstitial counter, and the results
 * screen's shop button. Each test resets the engine and then calls StartHome. Engine.Restart
 * partway through keeps the saved data, so checks after it read what was persisted. Coins are read
 * through LoadSceneManager, and ownership and the worn index through the skin managers held by
 * DataCommon.
 */
using System.Linq;
using ObserverFramework;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Shop, coins and ads: the shop of the Home scene, the coin panel, the ad controllers.</summary>
public class ShopTests
{
    /// <summary>
    /// StartHome does not reset, so callers reset first when they want a clean start.
    /// </summary>
    static void StartHome()
    {
        SceneList.Register();
        SceneManager.LoadScene("Home");
        Engine.Run(0.5f);
    }

    /// <summary>
    /// The tab name is appended to "buttonTab", e.g. "Hat" gives "buttonTabHat".
    /// </summary>
    static void OpenShop(string tab)
    {
        Assert.True(Engine.Click("btnShop"));
        Engine.Frame();
        Assert.True(Engine.Click("buttonTab" + tab));
        Engine.Frame();
    }

    static ShopItemInfo Cell(string name) => Engine.Find(name).GetComponent<ShopItemInfo>();

    static string Text(string name) => Engine.Find(name).GetComponent<Text>().text;

    static int Coins => LoadSceneManager.s_Instance.LoadTotalCoin();

    static T Skins<T>() where T : Component => DataCommon.s_Instance.GetSkinByType<T>();

    [Fact]
    public void Buying_TakesThePrice_ASkillShowsUnlockedAtOnce_AndTheHatIsWornAfterARestart()
    {
        Engine.Reset();
        StartHome();
        // Starting from 1000, Hat0 costs 150 (1000 → 850) and Skill2 costs 300 (850 → 550).
        LoadSceneManager.s_Instance.SaveCoin(1000);
        OpenShop("Hat");
        Assert.True(Engine.Click("BuyHat0"));
        // The first click only asks for confirmation, so coins are unchanged until btnBuyItemShop.
        Assert.Equal("Are you sure ?", Text("textMessage"));
        Assert.Equal(1000, Coins);
        Assert.True(Engine.Click("btnBuyItemShop"));
        Assert.Equal(850, Coins);
        Assert.StartsWith("Congratulations", Text("textMessage"));

        // A bought skill's cell shows it unlocked at once.
        Assert.True(Engine.Click("btnCloseNotification"));
        Assert.True(Engine.Click("buttonTabSkill"));
        Engine.Frame();
        Assert.True(Engine.Click("BuySkill2"));
        Assert.True(Engine.Click("btnBuyItemShop"));
        Assert.Equal(550, Coins);
        Assert.False(Cell("Skill2").iconLock.gameObject.activeSelf);
        Assert.False(Cell("Skill2").textPrice.gameObject.activeSelf);

        // After the restart, coins stay at 550 and Hat0 is unlocked, marked "Used" and worn as the
        // "Cap" sprite.
        Engine.Restart();
        StartHome();
        OpenShop("Hat");
        Assert.Equal(550, Coins);
        Assert.True(Skins<HatSkinManager>().GetData(0).IsUnlocked);
        Assert.Equal("Used", Cell("Hat0").textPrice.text);
        Assert.Equal("Cap", Engine.Find("hat").GetComponent<Image>().sprite.name);
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void NotEnoughCoins_BuysNothing_TheNoticeOpensTheCoinPanel_WhoseVideoPays()
    {
        Engine.Reset();
        StartHome();
        // 100 coins are not enough for Hat3: nothing is charged or unlocked, and CurrentIndex
        // stays -1, the no-hat value.
        LoadSceneManager.s_Instance.SaveCoin(100);
        OpenShop("Hat");
        Engine.Click("BuyHat3");
        Engine.Click("btnBuyItemShop");
        Assert.Equal(100, Coins);
        Assert.False(Skins<HatSkinManager>().GetData(3).IsUnlocked);
        Assert.Equal(-1, Skins<HatSkinManager>().CurrentIndex);
        Assert.Equal("You don't have enough money. Please get more coin !", Text("textMessage"));

        // The notice's button opens the coin panel and closes the notice.
        Assert.True(Engine.Click("btnShowIAP"));
        Engine.Frame();
        Assert.Null(Engine.Find("panelNotification"));
        Assert.Equal("100", Text("textCoin"));
        // The free-coin video adds REWARD_WATCH_VIDEOADS straight away, both to the stored coins
        // and to the label.
        Assert.True(Engine.Click("btnFreeCoin"));
        Engine.Frame();
        Assert.Equal(100 + GameConfig.REWARD_WATCH_VIDEOADS, Coins);
        Assert.Equal((100 + GameConfig.REWARD_WATCH_VIDEOADS).ToString(), Text("textCoin"));
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void UseShowsUsed_RemoveTakesOffTheHat_PreviewShowsAShoeWithItsEffect()
    {
        Engine.Reset();
        StartHome();
        // Character0 starts out used. With no coins set, clicking Character1's buy button makes it
        // the used one and hides Character0's price and selection.
        OpenShop("Character");
        Assert.Equal("Used", Cell("Character0").textPrice.text);
        Engine.Click("BuyCharacter1");
        Assert.Equal("Used", Cell("Character1").textPrice.text);
        Assert.False(Cell("Character0").textPrice.gameObject.activeSelf);
        Assert.False(Cell("Character0").imageSelected.gameObject.activeSelf);
        Assert.Equal(1, Skins<HeadSkinManager>().CurrentIndex);
        Assert.Equal("Leon", Engine.Find("head").GetComponent<Image>().sprite.name);

        // Hat1 is unlocked directly so that clicking its preview wears it.
        Skins<HatSkinManager>().GetData(1).IsUnlocked = true;
        Engine.Click("buttonTabHat");
        Engine.Frame();
        Engine.Click("PreviewHat1");
        Assert.Equal(1, Skins<HatSkinManager>().CurrentIndex);
        Assert.Equal("Beanie", Engine.Find("hat").GetComponent<Image>().sprite.name);
        // Removing sets CurrentIndex to -1 and hides both the hat and its remove button.
        Assert.True(Engine.Click("RemoveHat1"));
        Assert.Equal(-1, Skins<HatSkinManager>().CurrentIndex);
        Assert.Null(Engine.Find("hat"));
        Assert.Null(Engine.Find("RemoveHat1"));

        // A locked shoe is only previewed; an unlocked one is worn, with its effect.
        Engine.Click("buttonTabShoe");
        Engine.Frame();
        // Shoe5 is still locked, so its sprite and effect are shown but CurrentIndex stays 0.
        Engine.Click("PreviewShoe5");
        Assert.Equal("Blaze", Engine.Find("shoes").GetComponent<Image>().sprite.name);
        Assert.NotNull(Engine.Find("Effect Blaze(Clone)"));
        Assert.Equal(0, Skins<ShoeSkinManager>().CurrentIndex);
        // Once Shoe6 is unlocked, its button wears it and the Blaze effect is replaced by Frost.
        Skins<ShoeSkinManager>().GetData(6).IsUnlocked = true;
        Engine.Click("BuyShoe6");
        Assert.Equal(6, Skins<ShoeSkinManager>().CurrentIndex);
        Assert.Null(Engine.Find("Effect Blaze(Clone)"));
        Assert.NotNull(Engine.Find("Effect Frost(Clone)"));
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void AnInterstitialShowsEveryThirdFinishedGame_CountKeptAcrossRestarts()
    {
        Engine.Reset();
        StartHome();
        // Only "video" entries are counted, relative to the count before the calls. Two calls show
        // nothing, and after a restart the third shows one, so the count is saved across the
        // restart.
        int shown = Advertisement.shown.Count(ad => ad == "video");
        AdsController.s_Instance.ShowInterstitialCount();
        AdsController.s_Instance.ShowInterstitialCount();
        Assert.Equal(shown, Advertisement.shown.Count(ad => ad == "video"));

        Engine.Restart();
        StartHome();
        AdsController.s_Instance.ShowInterstitialCount();
        Assert.Equal(shown + 1, Advertisement.shown.Count(ad => ad == "video"));
        AdsController.s_Instance.ShowInterstitialCount();
        Assert.Equal(shown + 1, Advertisement.shown.Count(ad => ad == "video"));
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void TheResultsShopButtonOpensTheShopAtHome()
    {
        Engine.Reset();
        StartHome();
        // The results panel's shop button loads Home and opens the shop there.
        SceneManager.LoadScene("Game");
        Engine.Run(1f);
        GamePlayUI.Instance.ShowPanelGameOver();
        Engine.Frame();
        Assert.True(Engine.Click("btnShop"));
        Engine.Run(1f);
        Assert.NotNull(Engine.Find("panelShop"));
        Assert.NotNull(Engine.Find("Character0"));
        Assert.Empty(Debug.loggedExceptions);
    }
}
