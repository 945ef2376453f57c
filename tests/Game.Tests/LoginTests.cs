/*
 * Exercises the login scene against the test server. Open waits out replies still in flight,
 * resets Facebook, the lobby popup queue and the request log, and loads the login scene. Click
 * invokes a LoginSceneManager method by name, and ReachesLobby waits for the lobby loading scene.
 * The tests cover new and returning guests, Facebook login, the asset version check answers Y, U
 * and N, the offline alert and the switch-device panel. They steer the outcome through
 * Server.options, environment variables and stored guest credentials.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZALDAREX.Casino;

namespace Game.Tests
{
    public class LoginTests : GameTest
    {
        internal static LoginSceneManager Open()
        {
            // A reply still on its way from the last test would take a steered answer meant for this one.
            Engine.RunUntil(() => WWW.InFlight == 0, 10f);
            // Each test starts logged out with Facebook login allowed, since a refusal left by an
            // earlier test would block the Facebook button.
            FB.LogOut();
            FB.StandIn.RefuseLogin = false;
            SV.LOBBY_ENTER_POPUPS.Clear();
            Server.requests.Clear();
            SceneManager.LoadScene("2 Login");
            // 0.2 s of frames lets the scene's start-up run before the caller reads its objects.
            Engine.RunFor(0.2f);
            return LoginSceneManager.Instance;
        }

        internal static void Click(string method)
        {
            Host.Program.Call("LoginSceneManager." + method);
        }

        internal static bool ReachesLobby()
        {
            // True once "3 LobbyLoading" is the active scene within 10 s, and false on a timeout.
            return Engine.RunUntil(() => SceneManager.GetActiveScene().name == "3 LobbyLoading", 10f);
        }

        /// <summary>Closes the alert; the login scene is loaded again.</summary>
        internal static void CloseAlertAndReload(LoginSceneManager first)
        {
            // Closing the alert reloads the scene, so the old manager is destroyed. Unity's ==
            // reports a destroyed object as null, which first == null relies on, while Instance is
            // the new manager.
            Host.Program.Call("AlertMessageController.OnClick_Close");
            Engine.RunFor(0.2f);
            Assert.True(first == null && LoginSceneManager.Instance != null);
        }

        [Fact]
        public void NewGuestIsRegisteredStoredAndWelcomed()
        {
            Assert.True(Open().go_bts.activeSelf);
            Click("GuestLoginClick");
            Assert.True(ReachesLobby());
            // Registration stores a non-empty guest password and the id the client now plays as.
            Assert.NotEqual("", GameSetting.LoadGuestPassword());
            Assert.Equal(GameSetting.LoadGuestUserID(), SV.MY_INFO.id);
            // The new guest's only entry popup is Welcome with its reward text.
            Assert.Equal("Welcome|[FFFF00FF]10,000 [FFFFFFFF]Coins", Assert.Single(SV.LOBBY_ENTER_POPUPS));
            // A new guest's login is exactly these three requests, in this order.
            Assert.Equal(new[] { "10010", "10020", "10110" }, Server.requests.Select(r => (string)r["msgid"]));
        }

        [Fact]
        public void ReturningGuestLogsInByItselfAfterARestart()
        {
            Open();
            Click("GuestLoginClick");
            Assert.True(ReachesLobby());
            string uid = SV.MY_INFO.id;
            // the Host started again: a new server on the same store
            using GameServer.Server again = new GameServer.Server().Start(0, Server.Store);
            // Pointing GAME_SERVER_URL at the new server makes the next Open talk to it.
            System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", again.Url);
            Open();
            // The result is kept and the variable restored before any assertion, so a failing
            // assert cannot leave later tests pointed at the disposed server.
            bool reached = ReachesLobby();
            System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.Url);
            Assert.True(reached);
            Assert.Equal(uid, SV.MY_INFO.id);
            // The stored credentials log in without a click. 10010, the first of the new-guest
            // requests, never reaches the new server, and no Welcome is queued.
            Assert.DoesNotContain(again.requests, r => (string)r["msgid"] == "10010");
            Assert.Empty(SV.LOBBY_ENTER_POPUPS);
        }

        [Fact]
        public void FacebookLoginRefusedThenAccepted()
        {
            LoginSceneManager lsm = Open();
            // Refusal is switched on by calling the property setter by name, and a refused login
            // leaves the buttons up.
            Host.Program.Call("StandIn.set_RefuseLogin", "true");
            Click("FaceBookLoginClick");
            Assert.True(lsm.go_bts.activeSelf);
            FB.StandIn.RefuseLogin = false;
            Click("FaceBookLoginClick");
            Assert.True(ReachesLobby());
            Assert.Equal(AccessToken.CurrentAccessToken.TokenString, SV.MY_INFO.fb_session);
            Assert.Single(SV.LOBBY_ENTER_POPUPS);
            // A later start with the session takes the Facebook path by itself, as the same player.
            string uid = SV.MY_INFO.id;
            // Loading the login scene again with a session stored needs no click, and one step
            // starts the Facebook path.
            SceneManager.LoadScene("2 Login");
            Engine.Step();
            Assert.True(ReachesLobby());
            Assert.Equal(uid, SV.MY_INFO.id);
            // signed out and in again: the same account
            FacebookManager.instance.LogOutFaceBook(true);
            Open();
            Click("FaceBookLoginClick");
            Assert.True(ReachesLobby());
            Assert.Equal(uid, SV.MY_INFO.id);
        }

        [Fact]
        public void VersionCheckYesLoadsTheLobbyWithTheAssetUrl()
        {
            Server.options["asset_check"] = "Y";
            // With the manual URL cleared, the asset location has to come from the version check
            // reply.
            DownloadManager.SetManualUrl(null);
            Open();
            Click("GuestLoginClick");
            Assert.True(ReachesLobby());
            Assert.True(DownloadManager.Instance.ConfigLoaded);
        }

        [Fact]
        public void VersionCheckUpdateOffersLaterOrTheStore()
        {
            // U is the optional update: the recommend panel shows, not the forced one.
            Server.options["asset_check"] = "U";
            DownloadManager.SetManualUrl(null);
            LoginSceneManager lsm = Open();
            Click("GuestLoginClick");
            Assert.True(Engine.RunUntil(() => lsm.go_update.activeSelf, 10f));
            Assert.True(lsm.go_update_recommend.activeSelf);
            Assert.False(lsm.go_update_force.activeSelf);
            Click("OnUpdateClick");
            // The update button opens the market URL from the reply and logs af_update as the
            // latest AppsFlyer event.
            Assert.Equal(HttpResponseManager.instance.res_internal_asset_update.market_url, Application.LastOpenedUrl);
            Assert.Equal("af_update", AppsFlyer.Events[^1].Key);
            Click("OnLaterClick");
            Assert.True(ReachesLobby());
            // After Later, a bundle still downloads.
            Run(DownloadResourceManager.instance.DownloadBundles(new[] { "SI_11.assetBundle" }));
            Assert.NotNull(DownloadManager.Instance.GetWWW("SI_11.assetBundle"));
        }

        [Fact]
        public void VersionCheckNoForcesTheUpdate()
        {
            Server.options["asset_check"] = "N";
            LoginSceneManager lsm = Open();
            Click("GuestLoginClick");
            Assert.True(Engine.RunUntil(() => lsm.go_update.activeSelf, 10f));
            Assert.True(lsm.go_update_force.activeSelf);
            Assert.False(lsm.go_update_recommend.activeSelf);
            // With the forced update, another second of frames still leaves the player in the
            // login scene.
            Engine.RunFor(1f);
            Assert.Equal("2 Login", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void OfflineAlertReloadsTheLogin()
        {
            // Set before Open so the scene starts offline, shows the disconnected alert and hides
            // the buttons.
            Application.internetReachability = NetworkReachability.NotReachable;
            LoginSceneManager first = Open();
            AlertMessageController alert = Object.FindObjectOfType<AlertMessageController>();
            Assert.StartsWith("You have been disconnected", alert.lbMessage.text);
            Assert.False(first.go_bts.activeSelf);
            // Restored before closing the alert, so the reloaded scene starts online with its
            // buttons shown and the request lock released.
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            CloseAlertAndReload(first);
            Assert.True(LoginSceneManager.Instance.go_bts.activeSelf);
            Assert.False(Game.Net.HttpManager.isLock);
        }

        [Fact]
        public void AFailedEarlierRequestShowsTheButtons()
        {
            GameServer.User u = Server.NewUser();
            GameSetting.SaveGuestUserID(u.uid);
            GameSetting.SaveGuestUserPassword(u.password);
            // Stored guest credentials would log in by themselves, but the recorded error makes
            // the scene show the buttons instead, and Open resets it to NONE.
            Http_CommonCallback.Instance.lastError = "9005";
            Assert.True(Open().go_bts.activeSelf);
            Assert.Equal("NONE", Http_CommonCallback.Instance.lastError);
        }

        [Fact]
        public void SwitchDeviceBackKeyAndReload()
        {
            LoginSceneManager lsm = Open();
            Click("SwitchDeviceClick");
            Assert.True(lsm.switchcode.activeSelf);
            // Escape on the switch-code panel brings up the exit dialog.
            Engine.PressKey(KeyCode.Escape);
            Engine.Step();
            Assert.NotNull(Object.FindObjectOfType<ExitGameController>());
            // Created so ReloadScene has a lobby manager to mark: after the reload its
            // destroyOnLoad is set and the old login manager is gone.
            LobbySystemManager lobby = new GameObject("Lobby").AddComponent<LobbySystemManager>();
            LoginSceneManager.ReloadScene();
            Engine.Step();
            Assert.True(lobby.destroyOnLoad);
            Assert.True(lsm == null && LoginSceneManager.Instance != null);
        }
    }
}
