// Stand-in for the PlayFab title's backend: an in-memory server in the process that answers PlayFabClientAPI.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab
{
    /// <summary>
    /// Accounts by custom id with display names, statistics (leaderboards are sorted from them) and
    /// user data. The session is the last logged-in account. Reset() empties it (a fresh server).
    /// </summary>
    public static class PlayFabServer
    {
        public class Account
        {
            public string customId, playFabId, displayName, facebookAccessToken;
            public readonly Dictionary<string, int> statistics = new Dictionary<string, int>();
            public readonly Dictionary<string, UserDataRecord> data = new Dictionary<string, UserDataRecord>();
            internal readonly Dictionary<string, long> statisticTimes = new Dictionary<string, long>();

            /// <summary>Sets a statistic as UpdatePlayerStatistics does (the last value counts).</summary>
            public void SetStatistic(string name, int value)
            {
                statistics[name] = value;
                statisticTimes[name] = ++s_Clock;
            }
        }

        internal class Refusal : Exception
        {
            public readonly PlayFabError error;
            public Refusal(PlayFabErrorCode code, string message) : base(message) { error = Error(code, message); }
        }

        public static readonly List<Account> accounts = new List<Account>();
        /// <summary>The logged-in account (null before login).</summary>
        public static Account current;
        /// <summary>When true every call fails with ServiceUnavailable.</summary>
        public static bool offline;

        static long s_Clock;

        public static void Reset()
        {
            accounts.Clear();
            current = null;
            offline = false;
            s_Clock = 0;
        }

        public static Account Find(string playFabId) => accounts.Find(a => a.playFabId == playFabId);

        /// <summary>Creates an account without logging in (e.g. a test filling a leaderboard).</summary>
        public static Account AddAccount(string customId)
        {
            Account account = new Account { customId = customId, playFabId = (0x5EED000000000000L + accounts.Count + 1).ToString("X16") };
            accounts.Add(account);
            return account;
        }

        internal static PlayFabError Error(PlayFabErrorCode code, string message) => new PlayFabError { Error = code, ErrorMessage = message };

        /// <summary>Logs in to the account with that custom id, made on the first login (the game asks CreateAccount).</summary>
        internal static LoginResult Login(string customId)
        {
            if (string.IsNullOrEmpty(customId)) throw new Refusal(PlayFabErrorCode.InvalidParams, "CustomId is required");
            current = accounts.Find(a => a.customId == customId) ?? AddAccount(customId);
            return new LoginResult { PlayFabId = current.playFabId };
        }

        /// <summary>3 to 25 characters, and no other account may hold the name (in any case).</summary>
        internal static UpdateUserTitleDisplayNameResult SetDisplayName(string name)
        {
            if (name == null || name.Length < 3 || name.Length > 25)
                throw new Refusal(PlayFabErrorCode.InvalidParams, "Display name must be between 3 and 25 characters");
            if (accounts.Exists(a => a != current && string.Equals(a.displayName, name, StringComparison.OrdinalIgnoreCase)))
                throw new Refusal(PlayFabErrorCode.NameNotAvailable, "Name not available");
            current.displayName = name;
            return new UpdateUserTitleDisplayNameResult { DisplayName = name };
        }

        internal static UpdatePlayerStatisticsResult UpdateStatistics(List<StatisticUpdate> updates)
        {
            foreach (StatisticUpdate update in updates ?? new List<StatisticUpdate>()) current.SetStatistic(update.StatisticName, update.Value);
            return new UpdatePlayerStatisticsResult();
        }

        internal static GetPlayerStatisticsResult GetStatistics(List<string> names) => new GetPlayerStatisticsResult
        {
            Statistics = current.statistics.Where(s => names == null || names.Count == 0 || names.Contains(s.Key))
                .Select(s => new StatisticValue { StatisticName = s.Key, Value = s.Value }).ToList()
        };

        /// <summary>The players holding the statistic, highest first (on a tie, who got there first).</summary>
        static List<PlayerLeaderboardEntry> Ranking(string statistic)
        {
            if (string.IsNullOrEmpty(statistic)) throw new Refusal(PlayFabErrorCode.InvalidParams, "StatisticName is required");
            return accounts.Where(a => a.statistics.ContainsKey(statistic))
                .OrderByDescending(a => a.statistics[statistic]).ThenBy(a => a.statisticTimes[statistic])
                .Select((a, i) => new PlayerLeaderboardEntry { DisplayName = a.displayName, PlayFabId = a.playFabId, Position = i, StatValue = a.statistics[statistic] })
                .ToList();
        }

        internal static List<PlayerLeaderboardEntry> GetLeaderboard(string statistic, int startPosition, int maxResults)
            => Ranking(statistic).Skip(Math.Max(0, startPosition)).Take(Math.Clamp(maxResults, 0, 100)).ToList();

        /// <summary>
        /// The entries around the player, the player in the middle where it can be; a player without the
        /// statistic is placed last with 0.
        /// </summary>
        internal static List<PlayerLeaderboardEntry> GetLeaderboardAround(string statistic, string playFabId, int maxResults)
        {
            Account player = Player(playFabId);
            List<PlayerLeaderboardEntry> ranking = Ranking(statistic);
            int index = ranking.FindIndex(e => e.PlayFabId == player.playFabId);
            if (index < 0)
            {
                index = ranking.Count;
                ranking.Add(new PlayerLeaderboardEntry { DisplayName = player.displayName, PlayFabId = player.playFabId, Position = index });
            }
            int count = Math.Clamp(maxResults, 1, 100);
            return ranking.Skip(Math.Max(0, Math.Min(index - count / 2, ranking.Count - count))).Take(count).ToList();
        }

        /// <summary>All keys, or the asked ones; another player's data shows only its Public records.</summary>
        internal static GetUserDataResult GetUserData(string playFabId, List<string> keys)
        {
            Account player = Player(playFabId);
            return new GetUserDataResult
            {
                Data = player.data.Where(d => (keys == null || keys.Contains(d.Key)) && (player == current || d.Value.Permission == UserDataPermission.Public))
                    .ToDictionary(d => d.Key, d => new UserDataRecord { Value = d.Value.Value, Permission = d.Value.Permission })
            };
        }

        internal static UpdateUserDataResult UpdateUserData(Dictionary<string, string> data, UserDataPermission permission)
        {
            foreach (KeyValuePair<string, string> each in data) current.data[each.Key] = new UserDataRecord { Value = each.Value, Permission = permission };
            return new UpdateUserDataResult();
        }

        static Account Player(string playFabId)
        {
            Account player = playFabId == null ? current : Find(playFabId);
            return player ?? throw new Refusal(PlayFabErrorCode.AccountNotFound, "User not found");
        }
    }
}
