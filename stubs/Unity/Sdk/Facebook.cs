// Stand-in for the Facebook SDK (Facebook.Unity sign-in, app events, app links): only the members this project calls;
// sign-ins, tokens, app events and shares are logged as they arrive.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface IAppLinkResult : IResult
    {
        string Url { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    /// One result type for every call.
    public class ResultBase : IAppLinkResult, IShareResult
    {
        public string PostId { get; set; }
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public string Url { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; internal set; }
        public string UserId { get; internal set; }
    }

    public static class AppEventName
    {
        public const string UnlockedAchievement = "UnlockedAchievement";
    }

    public static class AppEventParameterName
    {
        public const string Description = "Description";
    }

    public static class Constants
    {
        public static bool IsMobile
        {
            get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
        }
    }

    /// Signs in at once: a refused login is cancelled, an accepted one gets a new token "<person>.token<n>" for
    /// StandIn.Person, the same person at every sign-in.
    /// Callbacks run directly.
    public static class FB
    {
        /// Stand-in only: how the test or Host steers the sign-in (`call StandIn.set_RefuseLogin true`) and what it reads back.
        public static class StandIn
        {
            public static bool RefuseLogin { get; set; }
            /// <summary>The Facebook user who signs in.</summary>
            public static string Person = "fb1";
            public static readonly List<KeyValuePair<string, Dictionary<string, object>>> AppEvents = new List<KeyValuePair<string, Dictionary<string, object>>>();
            /// <summary>"title: description" of each share made.</summary>
            public static readonly List<string> Shares = new List<string>();
        }

        private static int issued;

        public static string AppId { get; set; } = "";

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<IResult> callback = null)
        {
            ResultBase result = new ResultBase();
            if (StandIn.RefuseLogin)
            {
                result.Cancelled = true;
                result.RawResult = "{\"cancelled\":true}";
                SdkLog.Write("Facebook", "login refused");
            }
            else
            {
                int n = ++issued;
                AccessToken token = AccessToken.CurrentAccessToken = new AccessToken { TokenString = StandIn.Person + ".token" + n, UserId = StandIn.Person };
                result.RawResult = "{\"access_token\":\"" + token.TokenString + "\",\"user_id\":\"" + token.UserId + "\"}";
                SdkLog.Write("Facebook", "login " + token.UserId + " token " + token.TokenString);
            }
            if (callback != null) callback(result);
        }

        public static void LogOut()
        {
            SdkLog.Write("Facebook", "logout");
            AccessToken.CurrentAccessToken = null;
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            StandIn.AppEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(logEvent, parameters));
            SdkLog.Write("Facebook", "app event " + logEvent, parameters);
        }

        /// A logged-in player's post gets an id; otherwise the result carries an error.
        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            ResultBase result = new ResultBase();
            StandIn.Shares.Add(contentTitle + ": " + contentDescription);
            SdkLog.Write("Facebook", "share " + contentTitle + ": " + contentDescription);
            if (IsLoggedIn)
                result.PostId = AccessToken.CurrentAccessToken.UserId + "_" + (++issued);
            else
                result.Error = "not logged in";
            if (callback != null) callback(result);
        }

        /// No link opened the app here, so the result carries no url.
        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            if (callback != null) callback(new ResultBase { RawResult = "{}" });
        }

        public static class Mobile
        {
            /// Gives the signed-in user a new token; without one, an error.
            public static void RefreshCurrentAccessToken(FacebookDelegate<IResult> callback = null)
            {
                ResultBase result = new ResultBase();
                AccessToken old = AccessToken.CurrentAccessToken;
                if (old == null)
                {
                    result.Error = "not logged in";
                }
                else
                {
                    AccessToken.CurrentAccessToken = new AccessToken { TokenString = old.UserId + ".token" + (++issued), UserId = old.UserId };
                    result.RawResult = "{\"access_token\":\"" + AccessToken.CurrentAccessToken.TokenString + "\"}";
                    SdkLog.Write("Facebook", "token " + AccessToken.CurrentAccessToken.TokenString);
                }
                if (callback != null) callback(result);
            }

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null)
            {
                if (callback != null) callback(new ResultBase { RawResult = "{}" });
            }
        }
    }
}

namespace Facebook.Unity.Example
{
    /// The SDK sample's menu base: GetGui runs every frame; Button(label) is true once in the frame after
    /// MenuBase.Press(label), as a click is: a press no drawn button takes is gone after that frame.
    public abstract class MenuBase : MonoBehaviour
    {
        private static readonly List<string> pressed = new List<string>();
        private static int pressFrame;

        protected string Status { get; set; } = "Ready";

        /// Stand-in only: the Host presses a menu button by its label.
        public static void Press(string label)
        {
            if (pressFrame != Engine.frame)
            {
                pressed.Clear();
                pressFrame = Engine.frame;
            }
            pressed.Add(label);
        }

        protected abstract void GetGui();

        protected bool Button(string label)
        {
            return pressFrame == Engine.frame && pressed.Remove(label);
        }

        protected void HandleResult(IResult result)
        {
            string response;
            if (result == null)
            {
                response = "Null Response";
            }
            else if (!string.IsNullOrEmpty(result.Error))
            {
                Status = "Error - Check log for details";
                response = "Error Response:\n" + result.Error;
            }
            else if (result.Cancelled)
            {
                Status = "Cancelled - Check log for details";
                response = "Cancelled Response:\n" + result.RawResult;
            }
            else
            {
                Status = "Success - Check log for details";
                response = "Success Response:\n" + result.RawResult;
            }
            LogView.AddLog(response);
        }

        private void Update()
        {
            GetGui();
        }

        public override string Describe()
        {
            return "status=" + Status;
        }
    }

    public static class LogView
    {
        public static readonly List<string> Lines = new List<string>();

        public static void AddLog(string log)
        {
            Lines.Add(log);
        }
    }
}
