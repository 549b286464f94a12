namespace ObserverFramework
{
    /// <summary>
    /// Every event of the game; the comment names the param posted with it.
    /// </summary>
    public enum EventID
    {
        // Match
        WaitNewSet,          // none; posted at a goal and again when play resumes
        ChangeGameState,     // GameState
        GetPlayerField,      // EnumsManager.FieldPlay
        GetCPUField,         // EnumsManager.FieldPlay
        SetPlayerPosition,   // none
        NextRound,           // none
        // Menus and scenes
        InMainMenu,          // PanelID
        ChooseLevel,         // int
        ChooseItemSkill,     // int skill id
        LoadingScene,
        LoadedScene,
        LoadingDone,         // bool
        ShowLoading,         // bool
        // Server and profile
        GetDataUser,         // the PlayFab id
        ServerLoading,       // the leaderboard type
        ServerLoaded,        // the leaderboard type
        ServerError,         // the leaderboard type
        ChangeDisPlayName,   // string
        ChangeAvatar,        // int
        ChooseAvatar,        // int
        ReloadLeaderboard,
        LoadLeaderboardData, // int leaderboard type
        // Shop, coins and ads
        DoubleCoin,
        ShowTotalCoinInShop,
        ClickVideoAds,
        BuyItemShop,         // int item index
    }
}
