// A plain stand-in of a sign-in and sharing service for this project.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        POST
    }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    /// <summary>The answer to a call: what was asked, no error.</summary>
    internal class FBResult : ILoginResult
    {
        public string Error { get { return null; } }
        public bool Cancelled { get { return false; } }
        public string RawResult { get; }

        public FBResult(string rawResult)
        {
            RawResult = rawResult;
        }
    }

    /// <summary>The session of the signed-in user.</summary>
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; }
        public string UserId { get; }
        public IEnumerable<string> Permissions { get; }

        internal AccessToken(string tokenString, string userId, IEnumerable<string> permissions)
        {
            TokenString = tokenString;
            UserId = userId;
            Permissions = permissions;
        }
    }

    /// <summary>
    /// Signs a local user in with what was asked, and answers shares and posts at once.
    /// </summary>
    public static class FB
    {
        private const string LocalUserId = "local-user";

        /// <summary>Each login, logout, share and post, as printed.</summary>
        public static readonly List<string> Requests = new List<string>();

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            Console.WriteLine("[FB] init");
            // Calls back at once and ignores onHideUnity, while the Facebook SDK initializes
            // asynchronously and calls onHideUnity when it covers the game.
            onInitComplete();
        }

        public static void ActivateApp()
        {
            Console.WriteLine("[FB] activate app");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            // Grants every requested permission with no dialog, and never fails or cancels; in the
            // Facebook SDK the user signs in and may refuse.
            List<string> granted = new List<string>(permissions);
            AccessToken.CurrentAccessToken = new AccessToken(Guid.NewGuid().ToString("N"), LocalUserId, granted);
            Record("login " + LocalUserId + " " + string.Join(",", granted));
            callback(new FBResult("{\"user_id\":\"" + LocalUserId + "\",\"access_token\":\"" + AccessToken.CurrentAccessToken.TokenString
                + "\",\"granted_permissions\":\"" + string.Join(",", granted) + "\"}"));
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            Record("logout");
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IResult> callback)
        {
            string posted = "share " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\" " + photoURL;
            Record(posted);
            callback(new FBResult(posted));
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IResult> callback, WWWForm formData)
        {
            // Sends nothing and ignores formData, while the Facebook SDK makes a Graph API request
            // and calls back with its answer.
            string posted = "api " + method + " " + query;
            Record(posted);
            callback(new FBResult(posted));
        }

        private static void Record(string request)
        {
            Requests.Add(request);
            Console.WriteLine("[FB] " + request);
        }
    }
}
