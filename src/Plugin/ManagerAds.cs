using UnityEngine;
using UnityEngine.Advertisements;

namespace Plugin
{
    /// <summary>
    /// Unity Ads front for the banner and the interstitials. Each scene that calls it holds one.
    /// </summary>
    public class ManagerAds : Singleton<ManagerAds>
    {
        /// <summary>
        /// The project's Unity Ads game id (a placeholder here); test mode until release.
        /// </summary>
        public const string GAME_ID = "0000000";
        public const bool TEST_MODE = true;

        public string placementBanner = "banner";
        public string placementInterstitial = "video";

        protected override void Awake()
        {
            base.Awake();
            InitAds();
        }

        /// <summary>
        /// Starts the ad service once; later calls do nothing.
        /// </summary>
        public static void InitAds()
        {
            if (!Advertisement.isInitialized)
            {
                Advertisement.Initialize(GAME_ID, TEST_MODE);
            }
        }

        public void ShowBanner()
        {
            Advertisement.Banner.Show(placementBanner);
        }

        public void HideBanner()
        {
            Advertisement.Banner.Hide();
        }

        /// <summary>
        /// Unity Ads loads its placements by itself once started, so a request only makes sure it
        /// is started.
        /// </summary>
        public void RequestInterstitial()
        {
            InitAds();
        }

        /// <summary>
        /// Shows an interstitial when the service has one ready; otherwise nothing happens.
        /// </summary>
        public void ShowInterstitial()
        {
            if (Advertisement.IsReady(placementInterstitial))
            {
                Advertisement.Show(placementInterstitial, new ShowOptions());
            }
        }
    }
}
