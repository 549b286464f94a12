// Stand-in for PlayFab's client models (PlayFab.ClientModels): the requests and results the game sends and reads.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public enum UserDataPermission { Private, Public }

    /// <summary>
    /// This class is empty here, whereas PlayFab's class carries flags that choose which player
    /// data a login returns.
    /// </summary>
    public class GetPlayerCombinedInfoRequestParams { }
    public class PlayerProfileViewConstraints { }

    public class LoginWithCustomIDRequest
    {
        public string TitleId, CustomId;
        public bool? CreateAccount;
        public GetPlayerCombinedInfoRequestParams InfoRequestParameters;
    }
    /// <summary>
    /// This class holds only the PlayFabId, whereas PlayFab's result also carries a session ticket
    /// and whether the account was newly created.
    /// </summary>
    public class LoginResult { public string PlayFabId; }

    public class UpdateUserTitleDisplayNameRequest { public string DisplayName; }
    public class UpdateUserTitleDisplayNameResult { public string DisplayName; }

    public class LinkFacebookAccountRequest { public string AccessToken; public bool? ForceLink; }
    public class LinkFacebookAccountResult { }

    public class StatisticUpdate { public string StatisticName; public int Value; }
    public class StatisticValue { public string StatisticName; public int Value; }
    public class UpdatePlayerStatisticsRequest { public List<StatisticUpdate> Statistics; }
    public class UpdatePlayerStatisticsResult { }
    public class GetPlayerStatisticsRequest { public List<string> StatisticNames; }
    public class GetPlayerStatisticsResult { public List<StatisticValue> Statistics; }

    /// <summary>Position is the rank from 0.</summary>
    public class PlayerLeaderboardEntry { public string DisplayName, PlayFabId; public int Position, StatValue; }
    public class GetLeaderboardRequest { public string StatisticName; public int StartPosition; public int? MaxResultsCount; }
    public class GetLeaderboardResult { public List<PlayerLeaderboardEntry> Leaderboard; }
    public class GetLeaderboardAroundPlayerRequest { public string StatisticName, PlayFabId; public int? MaxResultsCount; }
    public class GetLeaderboardAroundPlayerResult { public List<PlayerLeaderboardEntry> Leaderboard; }

    public class UserDataRecord { public string Value; public UserDataPermission? Permission; }
    public class GetUserDataRequest { public string PlayFabId; public List<string> Keys; }
    public class GetUserDataResult { public Dictionary<string, UserDataRecord> Data; }
    public class UpdateUserDataRequest { public Dictionary<string, string> Data; public UserDataPermission? Permission; }
    public class UpdateUserDataResult { }
}
