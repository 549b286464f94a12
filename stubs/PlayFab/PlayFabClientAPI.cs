// Stand-in for PlayFab's client SDK (PlayFab.PlayFabClientAPI, PlayFabSettings, PlayFabError): calls answered by PlayFabServer on a later frame.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public enum PlayFabErrorCode { Success, ServiceUnavailable, NotAuthenticated, AccountNotFound, InvalidParams, NameNotAvailable }

    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;
    }

    public static class PlayFabSettings
    {
        public static string TitleId;
    }

    /// <summary>
    /// The server applies each request when it is sent, in order; its callback runs on a later frame, as
    /// over the network. Calls other than login fail with NotAuthenticated while no account is logged in.
    /// </summary>
    public static class PlayFabClientAPI
    {
        public static bool IsClientLoggedIn() => PlayFabServer.current != null;

        /// <summary>Ends the session (the game was closed); the server keeps its accounts.</summary>
        public static void ForgetAllCredentials()
        {
            PlayFabServer.current = null;
            s_Answers.Clear();
        }

        static readonly List<Action> s_Answers = new List<Action>();

        /// <summary>Runs the callbacks of the requests sent before this frame (Engine.Frame calls it).</summary>
        public static void Deliver()
        {
            Action[] answers = s_Answers.ToArray();
            s_Answers.Clear();
            foreach (Action answer in answers) answer();
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
            => Answer(resultCallback, errorCallback, false, () => PlayFabServer.Login(request.CustomId));

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
            => Answer(resultCallback, errorCallback, true, () => PlayFabServer.SetDisplayName(request.DisplayName));

        public static void LinkFacebookAccount(LinkFacebookAccountRequest request, Action<LinkFacebookAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Answer(resultCallback, errorCallback, true, () => { PlayFabServer.current.facebookAccessToken = request.AccessToken; return new LinkFacebookAccountResult(); });

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
            => Answer(resultCallback, errorCallback, true, () => PlayFabServer.UpdateStatistics(request.Statistics));

        public static void GetPlayerStatistics(GetPlayerStatisticsRequest request, Action<GetPlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
            => Answer(resultCallback, errorCallback, true, () => PlayFabServer.GetStatistics(request.StatisticNames));

        /// <summary>MaxResultsCount defaults to 10 (at most 100).</summary>
        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
            => Answer(resultCallback, errorCallback, true, () => new GetLeaderboardResult
            {
                Leaderboard = PlayFabServer.GetLeaderboard(request.StatisticName, request.StartPosition, request.MaxResultsCount ?? 10)
            });

        public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback)
            => Answer(resultCallback, errorCallback, true, () => new GetLeaderboardAroundPlayerResult
            {
                Leaderboard = PlayFabServer.GetLeaderboardAround(request.StatisticName, request.PlayFabId, request.MaxResultsCount ?? 10)
            });

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
            => Answer(resultCallback, errorCallback, true, () => PlayFabServer.GetUserData(request.PlayFabId, request.Keys));

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
            => Answer(resultCallback, errorCallback, true, () => PlayFabServer.UpdateUserData(request.Data, request.Permission ?? UserDataPermission.Private));

        /// <summary>Asks the server now and calls one callback on the next frame; an error thrown by a callback is logged, as the SDK does.</summary>
        static void Answer<T>(Action<T> resultCallback, Action<PlayFabError> errorCallback, bool needsLogin, Func<T> ask)
        {
            T result = default(T);
            PlayFabError error = null;
            if (PlayFabServer.offline) error = PlayFabServer.Error(PlayFabErrorCode.ServiceUnavailable, "Could not reach the PlayFab server");
            else if (needsLogin && PlayFabServer.current == null) error = PlayFabServer.Error(PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
            else
            {
                try { result = ask(); }
                catch (PlayFabServer.Refusal refusal) { error = refusal.error; }
            }
            s_Answers.Add(() =>
            {
                try
                {
                    if (error == null) resultCallback?.Invoke(result);
                    else errorCallback?.Invoke(error);
                }
                catch (Exception e) { Debug.LogException(e); }
            });
        }
    }
}
