using CodeStage.AntiCheat.ObscuredTypes;
using ObserverFramework;
using Plugin;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Interstitials after finished games and rewarded videos on Unity Ads; a reward is paid only for
/// a video watched to the end.
/// </summary>
public class AdsController : Singleton<AdsController>
{
    /// <summary>
    /// An interstitial shows after every this many finished games.
    /// </summary>
    public int gamesPerInterstitial = 3;

    public string placementRewarded = "rewardedVideo";

    /// <summary>
    /// The count is saved because the Game scene, and this object with it, is reloaded per match.
    /// </summary>
    const string KEY_COUNT_GAME = "CountGameInterstitial";

    protected override void Awake()
    {
        base.Awake();
        ManagerAds.InitAds();
    }

    public void ShowInterstitialCount()
    {
        int count = ObscuredPrefs.GetInt(KEY_COUNT_GAME, 0) + 1;

        if (count >= gamesPerInterstitial)
        {
            count = 0;
            if (ManagerAds.s_Instance)
            {
                ManagerAds.s_Instance.ShowInterstitial();
                ManagerAds.s_Instance.RequestInterstitial();
            }
        }

        ObscuredPrefs.SetInt(KEY_COUNT_GAME, count);
    }

    /// <summary>
    /// Plays a rewarded video; when none is ready nothing is shown or paid.
    /// </summary>
    public void ShowVideoAd(TypeShowVideoAds type)
    {
        ManagerAds.InitAds();

        if (!Advertisement.IsReady(placementRewarded))
        {
            Debug.Log("Rewarded video not ready: " + type);
            return;
        }

        ShowOptions options = new ShowOptions();
        options.resultCallback = (result) => HandleShowResult(result, type);
        Advertisement.Show(placementRewarded, options);
    }

    void HandleShowResult(ShowResult result, TypeShowVideoAds type)
    {
        if (result != ShowResult.Finished)
        {
            return;
        }

        switch (type)
        {
            case TypeShowVideoAds.FreeCoin:
                Singleton<LoadSceneManager>.s_Instance.AddSubCoin(GameConfig.REWARD_WATCH_VIDEOADS);
                this.PostEvent(EventID.ShowTotalCoinInShop);
                break;

            case TypeShowVideoAds.DoubleCoin:
                // The prize was paid when the result showed; the video pays it once more.
                Singleton<LoadSceneManager>.s_Instance.AddSubCoin(TSingleton<TournamentController>.Instance.GetCoinRecieveTournament());
                this.PostEvent(EventID.DoubleCoin);
                break;

            case TypeShowVideoAds.GetMoreKey:
                TSingleton<TournamentController>.Instance.CurrentKeyTournament += 1;
                break;
        }
    }
}
