/*
 * Runs download work as coroutines on a single MonoSingleton instance: it fetches the player's
 * profile picture and shop banner textures over HTTP, and passes asset bundle downloads to
 * DownloadManager while copying their progress into public fields or into the downloadingRate of
 * entries in HttpResponseManager's lobby and video poker lists. Callers start each method with
 * StartCoroutine and poll the flags and progress values. The picture loader sets both to their
 * finished state even when the download fails. The icon setters read HttpResponseManager's lists,
 * so those lists must be filled first. The setters wait for DownloadManager.ConfigLoaded, then
 * copy each icon bundle's textures and prefab into the matching entry, or mark the entry with -1
 * when no bundle is found.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZALDAREX.Slots;

/* 사용법
 * - 다운로드 로딩바 표시
 * - 목록에 있는 리소스나 페이지를 순차적으로 다운로드
 * 사용예.
 *  StartCoroutine(DownloadResourceManager.Instance.DownloadUserPic(url));
 */

namespace ZALDAREX.Casino
{
    /// <summary>
    /// Callers reach this through Instance, so every coroutine shares the same flags, progress
    /// values and banner cache.
    /// </summary>
    public class DownloadResourceManager : MonoSingleton<DownloadResourceManager>
    {
        /// <summary>
        /// DownloadUserPic resets this to false when it starts a web fetch and sets it back to true
        /// when it finishes, whether or not the fetch worked.
        /// </summary>
        public bool isMyPicImageDownloaded = false;
        public float pbValue_myPic = 0;

        [Space(10)]
        public bool isBundleDownloaed = false;
        /// <summary>
        /// Holds DownloadBundles' combined progress, from 0 at the start to 1 once every named
        /// bundle is reported complete.
        /// </summary>
        public float pbVal_bundle = 0;

        // 127. 상점 구매 배너 이미지 다운로드 리스트
        public Dictionary<string, Texture2D> shopSaleList = new Dictionary<string, Texture2D>();

        /// <summary>
        /// A url whose first four characters are "http" is fetched from the web, and any other
        /// string is looked up as a built-in profile texture. The argument must not be null,
        /// because its Length is read before any other check.
        /// </summary>
        public IEnumerator DownloadUserPic(string url)
        {
            if (url.Length >= 4 && url.Substring(0, 4) == "http")
            {
                isMyPicImageDownloaded = false;
                pbValue_myPic = 0f;
                
                if (!string.IsNullOrEmpty(url))
                {
                    WWW www = new WWW(url);
                    
                    while (!www.isDone)
                    {
                        // Progress is sampled once per frame until the request completes.
                        pbValue_myPic = www.progress;
                        yield return null;
                    }

                    // A failed fetch still ends with the flag true and progress 1, so a loading
                    // bar waiting on them finishes, but the picture is set to null.
                    if (www.error == null)
                    {
                        SV.MY_PIC = www.texture;
                        pbValue_myPic = 1f;
                        isMyPicImageDownloaded = true;
                    }
                    else
                    {
                        SV.MY_PIC = null;
                        pbValue_myPic = 1f;
                        isMyPicImageDownloaded = true;
                    }

                    www.Dispose();
                }
            }
            else
            {
                // Any other string is treated as a name under Resources, so "avatar3" loads
                // "Texture/Profile/avatar3".
                SV.MY_PIC = (Texture2D)Resources.Load("Texture/Profile/" + url, typeof(Texture2D));
                pbValue_myPic = 1f;
                isMyPicImageDownloaded = true;
            }

            yield return null;
        }

        // 127. 상점 구매 배너 이미지 다운로드 리스트
        public Texture2D GetShopSaleImage(string url)
        {
            // Returns null both for a url that was never stored and for one stored with a null
            // texture. A failed or unfinished download leaves no entry, so callers see null in
            // that case too.
            if (shopSaleList.ContainsKey(url) && shopSaleList[url] != null)
            {
                return shopSaleList[url];
            }
            else
            {
                return null;
            }
        }

        // 127. 상점 구매 배너 이미지 다운로드 리스트
        public IEnumerator DownloadShopSaleImage(string url)
        {
            // 이미지가 다운로드 되어 있지 않을때만 다운로드를 받는다.
            if (!shopSaleList.ContainsKey(url))
            {
                // Two calls for the same url can both pass the outer check before either adds an
                // entry, so both may download.
                WWW www = new WWW(url);
                while (!www.isDone)
                {
                    yield return null;
                }

                if (www.error == null)
                {
                    // 이미지가 다운로드 되어 있지 않을때만 다운로드를 받는다.
                    if (!shopSaleList.ContainsKey(url))
                    {
                        // The second key check keeps the later of two overlapping downloads from
                        // throwing on a duplicate key in Add. A failed download adds nothing, so a
                        // later call for that url tries again.
                        shopSaleList.Add(url, www.texture);
                    }
                }

                www.Dispose();
            }
        }

        /// <summary>
        /// Each bundle download starts at once without waiting for the others, and this coroutine
        /// only watches their combined progress until DownloadManager reports 1 or more.
        /// </summary>
        public IEnumerator DownloadBundles(string[] bundleNames)
        {
            pbVal_bundle = 0;

            //정보를 기다린다. 아직 초기화 전이면 대기한다.
            while (!DownloadManager.Instance.ConfigLoaded)
            {
                yield return null;
            }

            //전체를 다운로드하도록 등록하는 구간.
            for (int i = 0; i < bundleNames.Length; i ++ )
            {
                StartCoroutine(DownloadManager.Instance.WaitDownload(bundleNames[i]));
            }

            //체크하는 구간.
            while (DownloadManager.Instance.ProgressOfBundles(bundleNames) < 1)
            {
                yield return null;
                // The value is updated after each frame's yield, so pbVal_bundle trails the loop
                // test by one frame. It is then forced to exactly 1 after the loop.
                pbVal_bundle = DownloadManager.Instance.ProgressOfBundles(bundleNames);
            }

            pbVal_bundle = 1;
        }

        // VIP 슬롯 씬 다운로드
        public IEnumerator DownloadVIPSlotScene(int index)
        {
            string bundleFile = HttpResponseManager.instance.res_lobby_slot_list.vips[index].assetBundleName;

            // A bundle that DownloadManager already reports as downloading is skipped, and then
            // this entry's downloadingRate is left unchanged.
            if (DownloadManager.Instance.isDownloadingWWW(bundleFile) == false)
            {
                StartCoroutine(DownloadManager.Instance.WaitDownload(bundleFile));
                string[] bundlesToProgress = new string[] { bundleFile };
                // 다운로드 될 때 까지 프로그레스바 변경하기
                while (DownloadManager.Instance.GetWWW(bundleFile) == null && DownloadManager.Instance.GetError(bundleFile) == null)
                {
                    // The loop polls until DownloadManager has either a finished WWW or an error
                    // for the bundle. It sets the rate to 1 in both cases, so an error also shows
                    // as complete.
                    HttpResponseManager.instance.res_lobby_slot_list.vips[index].downloadingRate = DownloadManager.Instance.ProgressOfBundles(bundlesToProgress);
                    yield return null;
                }
                HttpResponseManager.instance.res_lobby_slot_list.vips[index].downloadingRate = 1f;
            }
        }

        // 일반 슬롯 씬 다운로드
        public IEnumerator DownloadNormalSlotScene(int index)
        {
            // Same flow as the VIP download, but for the regular slots list.
            string bundleFile = HttpResponseManager.instance.res_lobby_slot_list.slots[index].assetBundleName;

            if (DownloadManager.Instance.isDownloadingWWW(bundleFile) == false)
            {
                StartCoroutine(DownloadManager.Instance.WaitDownload(bundleFile));
                string[] bundlesToProgress = new string[] { bundleFile };
                // 다운로드 될 때 까지 프로그레스바 변경하기
                while (DownloadManager.Instance.GetWWW(bundleFile) == null && DownloadManager.Instance.GetError(bundleFile) == null)
                {
                    HttpResponseManager.instance.res_lobby_slot_list.slots[index].downloadingRate = DownloadManager.Instance.ProgressOfBundles(bundlesToProgress);
                    yield return null;
                }
                HttpResponseManager.instance.res_lobby_slot_list.slots[index].downloadingRate = 1f;
            }
        }

        // 비디오 포커 씬 다운로드
        public IEnumerator DownloadVideoPokerScene(int index)
        {
            // Same flow again, indexed into the video poker rule list.
            string bundleFile = HttpResponseManager.instance.r_game_int.rule_list[index].assetBundleName;

            if (DownloadManager.Instance.isDownloadingWWW(bundleFile) == false)
            {
                StartCoroutine(DownloadManager.Instance.WaitDownload(bundleFile));
                string[] bundlesToProgress = new string[] { bundleFile };
                // 다운로드 될 때 까지 프로그레스바 변경하기
                while (DownloadManager.Instance.GetWWW(bundleFile) == null && DownloadManager.Instance.GetError(bundleFile) == null)
                {
                    HttpResponseManager.instance.r_game_int.rule_list[index].downloadingRate = DownloadManager.Instance.ProgressOfBundles(bundlesToProgress);
                    yield return null;
                }
                HttpResponseManager.instance.r_game_int.rule_list[index].downloadingRate = 1f;
            }
        }

        // 슬롯 아이콘 번들 설정
        public IEnumerator SetSlotIconBundles()
        {
            //정보를 기다린다. 아직 초기화 전이면 대기한다.
            while (!DownloadManager.Instance.ConfigLoaded)
            {
                yield return null;
            }

            // After the config is loaded there is a fixed one-second wait before any icon bundle
            // is looked up.
            yield return new WaitForSeconds(1f);

            for (int i = 0; i < HttpResponseManager.instance.res_lobby_slot_list.slots.Count; i++)
            {
                // Bundle and asset names come from the entry's m_type. For m_type 12 this gives
                // bundle "SI_12.assetBundle" and assets "12sti_t_t.png", "12sti_t_b.png" and
                // "s12prefab". Entries are handled in list order, and each one waits for its own
                // bundle before the next starts.
                WWW www = DownloadManager.Instance.GetWWW("SI_" + HttpResponseManager.instance.res_lobby_slot_list.slots[i].m_type + ".assetBundle");
                while (www != null && !www.isDone)
                {
                    if (www == null)
                    {
                        break;
                    }

                    yield return null;
                }

                // 번들에 에러가 있다면..
                if (www == null)
                {
                    // An entry whose bundle has no WWW gets m_type -1, and its textures and prefab
                    // are left as they were.
                    HttpResponseManager.instance.res_lobby_slot_list.slots[i].m_type = -1;
                }
                else
                {
                    HttpResponseManager.instance.res_lobby_slot_list.slots[i].tt_center = www.assetBundle.LoadAsset(HttpResponseManager.instance.res_lobby_slot_list.slots[i].m_type + "sti_t_t.png") as Texture2D;
                    HttpResponseManager.instance.res_lobby_slot_list.slots[i].tt_bottom = www.assetBundle.LoadAsset(HttpResponseManager.instance.res_lobby_slot_list.slots[i].m_type + "sti_t_b.png") as Texture2D;
                    HttpResponseManager.instance.res_lobby_slot_list.slots[i].icon_prefab = www.assetBundle.LoadAsset<GameObject>("s" + HttpResponseManager.instance.res_lobby_slot_list.slots[i].m_type + "prefab");
                }
            }
        }

        // VIP 슬롯 아이콘 번들 설정
        public IEnumerator SetSlotVIPIconBundles()
        {
            //정보를 기다린다. 아직 초기화 전이면 대기한다.
            while (!DownloadManager.Instance.ConfigLoaded)
            {
                yield return null;
            }

            yield return new WaitForSeconds(1f);

            for (int i = 0; i < HttpResponseManager.instance.res_lobby_slot_list.vips.Count; i++)
            {
                // VIP entries use the same "SI_" naming and assets as the regular slots.
                WWW www = DownloadManager.Instance.GetWWW("SI_" + HttpResponseManager.instance.res_lobby_slot_list.vips[i].m_type + ".assetBundle");
                while (www != null && !www.isDone)
                {
                    if (www == null)
                    {
                        break;
                    }

                    yield return null;
                }

                // 번들에 에러가 있다면..
                if (www == null)
                {
                    HttpResponseManager.instance.res_lobby_slot_list.vips[i].m_type = -1;
                }
                else
                {
                    HttpResponseManager.instance.res_lobby_slot_list.vips[i].tt_center = www.assetBundle.LoadAsset(HttpResponseManager.instance.res_lobby_slot_list.vips[i].m_type + "sti_t_t.png") as Texture2D;
                    HttpResponseManager.instance.res_lobby_slot_list.vips[i].tt_bottom = www.assetBundle.LoadAsset(HttpResponseManager.instance.res_lobby_slot_list.vips[i].m_type + "sti_t_b.png") as Texture2D;
                    HttpResponseManager.instance.res_lobby_slot_list.vips[i].icon_prefab = www.assetBundle.LoadAsset<GameObject>("s" + HttpResponseManager.instance.res_lobby_slot_list.vips[i].m_type + "prefab");
                }
            }
        }

        // 비디오 포커 아이콘 번들 설정
        public IEnumerator SetVideoPokerIconBundles()
        {
            //정보를 기다린다. 아직 초기화 전이면 대기한다.
            while (!DownloadManager.Instance.ConfigLoaded)
            {
                yield return null;
            }

            yield return new WaitForSeconds(1f);

            for (int i = 0; i < HttpResponseManager.instance.r_game_int.rule_list.Count; i++)
            {
                // Video poker icons are keyed by rule_num instead. For rule 3 this gives
                // "VPI_3.assetBundle", "3vpi_t_t.png", "3vpi_t_b.png" and "vp3prefab", and a
                // missing bundle sets rule_num to -1.
                WWW www = DownloadManager.Instance.GetWWW("VPI_" + HttpResponseManager.instance.r_game_int.rule_list[i].rule_num + ".assetBundle");
                while (www != null && !www.isDone)
                {
                    if (www == null)
                    {
                        break;
                    }

                    yield return null;
                }

                // 번들에 에러가 있다면..
                if (www == null)
                {
                    HttpResponseManager.instance.r_game_int.rule_list[i].rule_num = -1;
                }
                else
                {
                    HttpResponseManager.instance.r_game_int.rule_list[i].tt_center = www.assetBundle.LoadAsset(HttpResponseManager.instance.r_game_int.rule_list[i].rule_num + "vpi_t_t.png") as Texture2D;
                    HttpResponseManager.instance.r_game_int.rule_list[i].tt_bottom = www.assetBundle.LoadAsset(HttpResponseManager.instance.r_game_int.rule_list[i].rule_num + "vpi_t_b.png") as Texture2D;
                    HttpResponseManager.instance.r_game_int.rule_list[i].icon_prefab = www.assetBundle.LoadAsset<GameObject>("vp" + HttpResponseManager.instance.r_game_int.rule_list[i].rule_num + "prefab");
                }
            }
        }

        // 로비 사운드 매니저 번들 설정
        public IEnumerator SetLobbySoundManagerBundles()
        {
            // 로비 세팅 작업
            if (LobbySoundManager.instance == null)
            {
                // This yields until DownloadManager's WaitDownload coroutine has run to its end,
                // before the WWW is looked up.
                yield return StartCoroutine(DownloadManager.Instance.WaitDownload(GameSetting.BUNDLE_LOBBY_SOUND_MANAGER));
                WWW wwwLSM = DownloadManager.Instance.GetWWW(GameSetting.BUNDLE_LOBBY_SOUND_MANAGER);
                // A download that failed gives no WWW: the lobby then goes without its sound manager.
                if (wwwLSM == null)
                {
                    yield break;
                }
                // While the WWW reports an error, it is fetched again from DownloadManager once
                // per frame.
                while (wwwLSM.error != null)
                {
                    // WWW Sound Bundle 이 제대로 로딩이 되지 않았으면, 다시 알려 달라고 요청한다.
                    wwwLSM = DownloadManager.Instance.GetWWW(GameSetting.BUNDLE_LOBBY_SOUND_MANAGER);
                    yield return null;
                }

                // The bundle asset named by GameSetting.BUNDLE_CLIP_LSM is cast to GameObject, so
                // it must be a prefab.
                GameObject goLSM = (GameObject)Instantiate(wwwLSM.assetBundle.LoadAsset(GameSetting.BUNDLE_CLIP_LSM));
                goLSM.name = "LobbySoundManager";
                // LobbySoundManager.instance is used right after Instantiate, so the new object
                // must have set it during its own startup.
                LobbySoundManager.instance.stopMusic();
            }
        }
    }

    public class ErrorManager : MonoSingleton<ErrorManager>
    {
        private void Update()
        {
            // On Android or in the Windows editor, an Escape press is detected here, and the
            // method returns with nothing else done.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    return;
                }
            }
        }
    }

}
