/*
 * Runs DownloadResourceManager and TextureUrlMgr against the test server's "assets/" folder. Each
 * test first loads the lobby-loading scene through Drm, then runs the download coroutines to their
 * end with Run. Each test checks the progress values, the caches and the objects built from the
 * bundles. Tests that need lobby data fetch it first through Http_Slots or HttpManager, because
 * the bundle names and download rates live on those replies.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZALDAREX.Casino;

namespace Game.Tests
{
    public class DownloadTests : GameTest
    {
        /// <summary>
        /// Loads the lobby-loading scene and steps once so its manager exists. The manual URL is
        /// set after that step, and the user id is set to 77.
        /// </summary>
        static DownloadResourceManager Drm()
        {
            SceneManager.LoadScene("3 LobbyLoading");
            Engine.Step();
            DownloadManager.SetManualUrl(Server.Url + "assets/");
            SV.MY_INFO.id = "77";
            return DownloadResourceManager.instance;
        }

        static HttpResponseManager Hrm { get { return HttpResponseManager.instance; } }

        [Fact]
        public void UserPicFromUrlOrResources()
        {
            var d = Drm();
            Run(d.DownloadUserPic(Server.Url + "assets/blank.png"));
            // A picture from a URL takes its name from the file, here "blank"; a bare "02" is
            // named as given. Both set the downloaded flag and a progress of 1.
            Assert.True(d.isMyPicImageDownloaded && d.pbValue_myPic == 1f);
            Assert.Equal("blank", SV.MY_PIC.name);
            Run(d.DownloadUserPic("02"));
            Assert.Equal("02", SV.MY_PIC.name);
            Run(d.DownloadUserPic(Server.Url + "assets/none.png"));
            // A missing file leaves no picture, but the download still counts as finished at full
            // progress.
            Assert.True(SV.MY_PIC == null && d.isMyPicImageDownloaded && d.pbValue_myPic == 1f);
        }

        [Fact]
        public void ShopSaleImageIsKeptOnce()
        {
            var d = Drm();
            string url = Server.Url + "assets/blank.png";
            Run(d.DownloadShopSaleImage(url));
            Texture2D t = d.GetShopSaleImage(url);
            Run(d.DownloadShopSaleImage(url));
            // The second download of the same URL keeps the first texture and adds no second list
            // entry. A URL never downloaded gives null.
            Assert.True(t != null && t == d.GetShopSaleImage(url) && d.shopSaleList.Count == 1);
            Assert.Null(d.GetShopSaleImage(Server.Url + "assets/other.png"));
        }

        [Fact]
        public void BundlesDownloadAndFillTheLists()
        {
            var d = Drm();
            Run(Http_Slots.IE_Req_Lobby());
            bool init = false;
            // The game-int reply is deserialized into HttpResponseManager by hand here, and the
            // flag lets the engine run until it has arrived.
            Game.Net.HttpManager.instance.SetRequest(new P_Req_Game_Int { uid = "77" }, "get", m => { Hrm.r_game_int = Newtonsoft.Json.JsonConvert.DeserializeObject<P_Res_Game_Int>(m.ToString()); init = true; });
            Engine.RunUntil(() => init, 10f);
            // This builds one "SI_<m_type>" bundle name per lobby slot, plus the video-poker
            // bundle "VPI_1".
            string[] names = Hrm.res_lobby_slot_list.slots.Select(s => "SI_" + s.m_type + ".assetBundle").Append("VPI_1.assetBundle").ToArray();
            Run(d.DownloadBundles(names));
            Assert.Equal(1f, d.pbVal_bundle);
            Assert.All(names, n => Assert.NotNull(DownloadManager.Instance.GetWWW(n)));

            Run(d.SetSlotIconBundles());
            Run(d.SetSlotVIPIconBundles());
            Run(d.SetVideoPokerIconBundles());
            obj_slots s0 = Hrm.res_lobby_slot_list.slots[0];
            // After the three Set calls, slot 0 holds its textures and prefab from its icon
            // bundle. Every VIP entry ends with m_type -1 and the second rule with rule_num -1.
            Assert.True(s0.tt_center.name == "11sti_t_t" && s0.tt_bottom.name == "11sti_t_b" && s0.icon_prefab.name == "s11prefab");
            Assert.All(Hrm.res_lobby_slot_list.vips, v => Assert.Equal(-1, v.m_type));
            Assert.Equal("vp1prefab", Hrm.r_game_int.rule_list[0].icon_prefab.name);
            Assert.Equal(-1, Hrm.r_game_int.rule_list[1].rule_num);
        }

        [Fact]
        public void SceneBundlesMoveTheirRate()
        {
            var d = Drm();
            Run(Http_Slots.IE_Req_Lobby());
            // This adds a rule by hand so that DownloadVideoPokerScene(0) has a bundle name to
            // fetch.
            Hrm.r_game_int.rule_list.Add(new obj_vp_rule { rule_num = 1, assetBundleName = "VideoPoker_001" });
            Run(d.DownloadNormalSlotScene(1));
            Run(d.DownloadVIPSlotScene(0));
            Run(d.DownloadVideoPokerScene(0));
            // Each scene download brings its entry's downloadingRate to 1. The slot at index 1 is
            // fetched as the bundle "SlotMachine_012".
            Assert.Equal(1f, Hrm.res_lobby_slot_list.slots[1].downloadingRate);
            Assert.Equal(1f, Hrm.res_lobby_slot_list.vips[0].downloadingRate);
            Assert.Equal(1f, Hrm.r_game_int.rule_list[0].downloadingRate);
            Assert.NotNull(DownloadManager.Instance.GetWWW("SlotMachine_012"));
        }

        [Fact]
        public void LobbySoundManagerComesFromItsBundle()
        {
            var d = Drm();
            // Pointing at a folder with no bundles shows that a failed load creates no
            // LobbySoundManager.
            DownloadManager.SetManualUrl(Server.Url + "none/");
            Run(d.SetLobbySoundManagerBundles());
            Assert.True(LobbySoundManager.instance == null);
            DownloadManager.SetManualUrl(Server.Url + "assets/");
            // The bundle manager is reset before the retry with the right URL. The next two calls
            // then check that a second call adds no second instance.
            Run(DownloadManager.Instance.ResetBundleManager());
            Run(d.SetLobbySoundManagerBundles());
            Run(d.SetLobbySoundManagerBundles());
            Assert.Equal("LobbySoundManager", LobbySoundManager.instance.name);
            Assert.Single(Object.FindObjectsOfType<LobbySoundManager>());
            // The manager is built from its bundle but does not start its music.
            Assert.False(LobbySoundManager.instance.music.isPlaying);
        }

        [Fact]
        public void TextureUrlMgrCachesDownloads()
        {
            var host = Drm();
            TextureUrlMgr m = TextureUrlMgr.Instance;
            m.Clear();
            // failed starts as a non-null texture, so the wait below can see its callback set it
            // to null.
            Texture got = null, failed = new Texture2D(1, 1), local = null;
            string url = Server.Url + "assets/blank.png";
            m.LoadTexture(host, url, t => got = t);
            m.LoadTexture(host, Server.Url + "assets/none.png", t => failed = t);
            // A name without a URL loads a local texture; "3" comes back named "03".
            m.LoadTexture(host, "3", t => local = t);
            Engine.RunUntil(() => got != null && failed == null, 10f);
            // The URL that failed leaves no cache entry, while the good URL's texture is the
            // cached one.
            Assert.True(got == m.GetCache(url) && local.name == "03" && m.GetCache(Server.Url + "assets/none.png") == null);
            m.Clear();
            // After Clear, the coroutine form fills the cache again for the same URL.
            Run(m.CoroutineLoadTexture(host, url));
            Assert.NotNull(m.GetCache(url));
        }
    }
}
