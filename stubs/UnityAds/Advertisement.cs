// Stand-in for Unity Ads (UnityEngine.Advertisements): the ad service shows nothing and reports each ad watched to the end.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Every placement shown, in order (banners as "banner:" + placement).</summary>
        public static readonly List<string> shown = new List<string>();

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode = false) { isInitialized = true; }

        /// <summary>Every ad is ready once the service is initialized.</summary>
        public static bool IsReady(string placementId = null) => isInitialized;

        public static void Show(string placementId = null, ShowOptions showOptions = null)
        {
            Record(placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }

        static void Record(string ad)
        {
            shown.Add(ad);
            Debug.Log("Ad shown: " + ad);
        }

        public static class Banner
        {
            public static void Show(string placementId = null) => Record("banner:" + placementId);
            public static void Hide(bool destroy = false) => Debug.Log("Ad banner hidden");
        }
    }
}
