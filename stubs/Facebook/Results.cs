// Stand-in for the Facebook SDK's result types (Facebook.Unity IResult, ILoginResult, IGraphResult, IShareResult, AccessToken).
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IGraphResult : IResult { }
    public interface IShareResult : IResult { }

    /// <summary>
    /// Unlike the SDK's AccessToken, this one holds no expiration time, only the token, user id and
    /// permissions.
    /// </summary>
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; internal set; }
        public string UserId { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
    }

    /// <summary>One answer of the sign-in stand-in: either an error or a dictionary (RawResult is its JSON).</summary>
    class Result : ILoginResult, IGraphResult, IShareResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
        public AccessToken AccessToken { get; set; }

        public Result(IDictionary<string, object> dictionary)
        {
            ResultDictionary = dictionary;
            RawResult = System.Text.Json.JsonSerializer.Serialize(dictionary);
        }

        public Result(string error)
        {
            Error = error;
            RawResult = string.Empty;
        }
    }
}
