// Stand-in for the Facebook SDK for Unity (Facebook.Unity): init, a local sign-in, the picture Graph
// call, feed share and app invite. Replies come later in the frame (SDK stand-in; not Facebook's code).
using System;
using System.Collections.Generic;
using SdkStandIn;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public interface IAppInviteResult : IResult
    {
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; internal set; }
    }

    // One answer type for every call; each caller sees only its interface.
    internal class StandInResult : ILoginResult, IGraphResult, IShareResult, IAppInviteResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public Texture2D Texture { get; set; }
        public string PostId { get; set; }
    }

    public static class FB
    {
        // The stand-in's one local user id.
        public const string LocalUserId = "100000000000001";

        // Stand-in: what the game sent, e.g. "login", "api /me/picture...", "feedshare <link>",
        // "appinvite <link>". Tests read and clear it.
        public static readonly List<string> Sent = new List<string>();

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            NextFrame.Run(() => onInitComplete());
        }

        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Send("login");
            AccessToken token = new AccessToken();
            token.UserId = LocalUserId;
            AccessToken.CurrentAccessToken = token;
            StandInResult result = new StandInResult();
            NextFrame.Run(() => callback(result));
        }

        // Only the picture call is made: it answers a blank 128x128 texture.
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            Send("api " + query);
            StandInResult result = new StandInResult();
            if (IsLoggedIn)
            {
                result.Texture = new Texture2D(128, 128);
            }
            else
            {
                result.Error = "not logged in";
            }
            NextFrame.Run(() => callback(result));
        }

        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription,
            Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
        {
            Send("feedshare " + link);
            StandInResult result = new StandInResult();
            NextFrame.Run(() => callback(result));
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
            {
                Send("appinvite " + appLinkUrl);
                StandInResult result = new StandInResult();
                NextFrame.Run(() => callback(result));
            }
        }

        private static void Send(string what)
        {
            Sent.Add(what);
            Debug.Log("[facebook] " + what);
        }
    }
}
