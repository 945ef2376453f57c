/*
 * Keeps one persistent, game-wide object that runs background loops and shared lookups for the
 * casino client. EnterTheme creates this object if needed and then sets up the UI input guards.
 * When the server reports a valid socket, it also attaches the chat, social and gift store
 * controllers. While alive, the object forwards frame updates to the jackpot model, ticks game
 * notifications, and reports logged errors to the server behind a growing throttle. Every two
 * hours it queues sales popups fetched from the server once the lobby scene is showing.
 */
using UnityEngine;
using System.Collections;
using ZALDAREX.Casino;
using System;
using System.Text;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GlobalGameController : MonoSingleton<GlobalGameController>
{
    /// <summary>
    /// Static, so the flag lives across scene loads. In this file only SetLoadingScene writes it.
    /// </summary>
    static bool isLoadingScene = false;

    public static bool IsLoadingScene
    {
        get { return isLoadingScene; }
    }

    public static void SetLoadingScene(bool b)
    {
        isLoadingScene = b;
    }

    public static void EnterTheme()
    {
        if (GlobalGameController.instance == null)
		{
            // AddComponent runs Awake at once, so Awake has finished before Event_EnterTheme runs,
            // while Start and its coroutines begin later.
            GlobalGameController ggc = GlobalGameController.INIT ();
            ggc.Event_EnterTheme();
        }
		else
		{
            GlobalGameController.instance.Event_EnterTheme();
        }
    }

    /// <summary>
    /// Returns null when an instance already exists, so it is only useful while instance is null,
    /// which is how EnterTheme calls it.
    /// </summary>
    public static GlobalGameController INIT()
    {
        if (GlobalGameController.instance != null)
        {
            return null;
        }

        GameObject global_object = new GameObject();
        global_object.name = "GlobalGameController";
        return global_object.AddComponent<GlobalGameController>();
    }

    public override void Awake()
    {

        // Set before base.Awake, so the flag is already in place when the base class setup runs.
        isPersistant = true;
        base.Awake();
        // Every error or exception logged anywhere in the app is routed to HandleLog.
        Application.logMessageReceived += HandleLog;
    }

    private void Start()
    {
        // Init has an empty body, so this step has no effect.
        Init();

        DeepLinkController.Instance.Run();
        StartCoroutine("Tick");
        StartCoroutine(_SalesPopup());
    }

	void Update()
	{
		// Forwards the per-frame update to the jackpot list model, which has no update loop of its
		// own here.
		JackpotListModel.Instance.Update();
	}

    IEnumerator Tick()
    {
        // The first tick comes 3 s after Start, then one every 10 s. When no notification
        // controller exists, that tick is skipped but the loop keeps running.
        yield return new WaitForSeconds(3.0f);
        while (true)
        {
            if (GameNotificationController.instance != null)
            {
                GameNotificationController.instance.Tick();
            }
            yield return new WaitForSeconds(10.0f);
        }
    }

    /// <summary>
    /// crashReportTerm is the suppression window in seconds. lastReportedCrash is the time of the
    /// last report sent, where zero means no report has been sent yet.
    /// </summary>
    static float crashReportTerm = 10.0f;
    static float lastReportedCrash;

    public void Init()
    {
    }

    void HandleLog(string message, string stack, LogType type)
    {
        if (type == LogType.Exception || type == LogType.Error)
        {
            // Errors whose message starts with "[EGL]" are never reported.
            if(message.StartsWith("[EGL]", StringComparison.Ordinal))
            {
                return;
            }

            if(lastReportedCrash > 0)
            {
                float now = Time.realtimeSinceStartup;
                // The window is measured from the last report sent and widens by 10 s with each
                // suppressed error, with no reset. Example: a report at 5 s, then errors at 8 s (3
                // < 10, window 20), 20 s (15 < 20, window 30) and 40 s (35 ≥ 30, sent).
                if (now - lastReportedCrash < crashReportTerm)
                {
                    crashReportTerm += 10.0f;
                    return;
                }
            }

            lastReportedCrash = Time.realtimeSinceStartup;

            // The report is sent on this object's coroutine, so it only goes out while the object
            // is active.
            string report = GetReportMessage(message, stack);
            StartCoroutine(Http_Etc.IE_Req_Error_Msg_Save("Error", report));
        }
    }

    public static string GetReportMessage(string message, string stack)
    {
        StringBuilder sb = new StringBuilder();
        // The layout is a platform header, a blank line, the message and stack, then one block of
        // device, screen and graphics details, the active scene, the engine version and the build
        // version.
        sb.AppendLine("Wild7Vegas - " + Application.platform.ToString());
        sb.AppendLine();
        sb.AppendLine(message);
        sb.AppendLine(stack);

        sb.AppendFormat("{0} {1} {2} {3}\n{4}, {5}, {6}, {7}x {8}\n{9}x{10} {11}dpi FullScreen {12}, {13}, {14} vmem: {15} Fill: {16} Max Texture: {17}\n\nScene {18}, Unity Version {19}",
            SystemInfo.deviceModel, SystemInfo.deviceName, SystemInfo.deviceType, "?",
            SystemInfo.operatingSystem, Localization.language, SystemInfo.systemMemorySize, SystemInfo.processorCount, SystemInfo.processorType,
            Screen.currentResolution.width, Screen.currentResolution.height, Screen.dpi, Screen.fullScreen,
            SystemInfo.graphicsDeviceName, SystemInfo.graphicsDeviceVendor, SystemInfo.graphicsMemorySize, "?",
            SystemInfo.maxTextureSize, SceneManager.GetActiveScene().name, Application.unityVersion
            );

        sb.AppendLine("Build Version: " + Application.version);
        return sb.ToString();
    }

    public void DownloadChatFilter()
    {
        // Uses the chat filter URL from the guest login response first, and falls back to the
        // other login response when that is empty. If both are empty, DownloadTextFile does
        // nothing.
        string url = MonoSingleton<HttpResponseManager>.instance.res_guest_login.chat_filter_file;
        if (string.IsNullOrEmpty(url))
        {
            url = MonoSingleton<HttpResponseManager>.instance.res_facebook_login.chat_filter_file;
        }
        DownloadTextFile(url, ChatMessageModel.SetFilterData);
    }

    #region FIND CHOST PRODUCT
    /// <summary>
    /// Searches coin, diamond, item and sale lists in that order with exact string equality and
    /// returns the first match. It returns null if none of the four lists holds the name.
    /// </summary>
    public obj_shop_product Find_ShopProduct(string product_name)
    {
        List<obj_shop_product> container = null;
        container = MonoSingleton<HttpResponseManager>.instance.res_shop_product_list.shop_coin;
        int num_of_product = container.Count;

        for (int i = 0; i < num_of_product; i++)
        {
            if (container[i].product_name == product_name)
            {
                return container[i];
            }
        }

        container = MonoSingleton<HttpResponseManager>.instance.res_shop_product_list.shop_diamond;
        num_of_product = container.Count;

        for (int i = 0; i < num_of_product; i++)
        {
            if (container[i].product_name == product_name)
            {
                return container[i];
            }
        }

        container = MonoSingleton<HttpResponseManager>.instance.res_shop_product_list.shop_item;
        num_of_product = container.Count;

        for (int i = 0; i < num_of_product; i++)
        {
            if (container[i].product_name == product_name)
            {
                return container[i];
            }
        }

        container = MonoSingleton<HttpResponseManager>.instance.res_shop_product_list.shop_sale;
        num_of_product = container.Count;

        for (int i = 0; i < num_of_product; i++)
        {
            if (container[i].product_name == product_name)
            {
                return container[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Uses the same list order as Find_ShopProduct, so both agree on which product a name resolves
    /// to. Returns Unknown when nothing matches.
    /// </summary>
    public TapjoyAnalyticController.StoreType Find_ShopProductType(string product_name)
    {
        List<obj_shop_product> container = null;
        container = MonoSingleton<HttpResponseManager>.instance.res_shop_product_list.shop_coin;
        int num_of_product = container.Count;

        for (int i = 0; i < num_of_product; i++)
        {
            if (container[i].product_name == product_name)
            {
                return TapjoyAnalyticController.StoreType.Coin;
            }
        }

        container = MonoSingleton<HttpResponseManager>.instance.res_shop_product_list.shop_diamond;
        num_of_product = container.Count;

        for (int i = 0; i < num_of_product; i++)
        {
            if (container[i].product_name == product_name)
            {
                return TapjoyAnalyticController.StoreType.Diamond;
            }
        }

        container = MonoSingleton<HttpResponseManager>.instance.res_shop_product_list.shop_item;
        num_of_product = container.Count;

        for (int i = 0; i < num_of_product; i++)
        {
            if (container[i].product_name == product_name)
            {
                return TapjoyAnalyticController.StoreType.Item;
            }
        }

        container = MonoSingleton<HttpResponseManager>.instance.res_shop_product_list.shop_sale;
        num_of_product = container.Count;

        for (int i = 0; i < num_of_product; i++)
        {
            if (container[i].product_name == product_name)
            {
                return TapjoyAnalyticController.StoreType.Sale;
            }
        }

        return TapjoyAnalyticController.StoreType.Unknown;
    }
    #endregion

    private void Event_EnterTheme()
    {
        {
            //UI 를 NGUI있어도 초기화 해주는 OBJ로, 실제 5Type의 Interaction들 제어 즉, 강제로 UGUI만 가능하게 한다

            UguiNguiInteraction.Instance.Init();
        }

        {
            //NGUI -> UGUI 3D Object Raycasting 을 막아줌
            NguiToUguiRaycastController.INIT();

            //UGUI -> NGUI 3D Object Raycasting 을 막아줌
            UguiToNguiRaycastController.INIT();
        }

        // Chat, social and gift store controllers are only set up when the slot selection response
        // reports the socket as "Y"; the input guards above are set up in every case.
        if (MonoSingleton<HttpResponseManager>.instance.res_select_slots.socket_valid == "Y")
        {
            ChatMainController.CREATE(this);
            SocialMainController.ATTACH(this);
            GiftStoreController.ATTACH(this);
        }
    }
    
    void DownloadTextFile(string url, Action<string> callback)
    {
        if (string.IsNullOrEmpty(url))
        {
            return;
        }

        StartCoroutine(_DownloadTextFile(url, callback));
    }

    IEnumerator _DownloadTextFile(string url, Action<string> callback)
    {
        // Yielding the WWW object suspends the coroutine until the download completes or fails.
        WWW www = new WWW(url);
        yield return www;

        // The callback runs only on success; failures are dropped without a retry. The request is
        // disposed in both cases.
        if (www.error == null)
        {
            callback(www.text);
        }
        www.Dispose();
    }

    /// <summary>
    /// Each cycle starts with a 7200 s wait, so the first popup check comes two hours after Start.
    /// </summary>
    IEnumerator _SalesPopup()
    {
        while (true)
        {
            // 2시간 후에 다시 띄워줌
            yield return new WaitForSeconds(60f * 60f * 2f);

            // 4 Lobby 씬이 아닐 경우 진입할 때까지 기다림
            while (SceneManager.GetActiveScene().name != "4 Lobby")
            {
                yield return new WaitForSeconds(1f);
            }

            while (LobbySystemManager.instance == null)
            {
                yield return new WaitForSeconds(1f);
            }

            // 세일 팝업 활성화 되어있으면 넘어감
            if (LobbySystemManager.instance.popupManager.myPopups.sales_popup.activeSelf)
            {
                // Skipping goes straight back to the two-hour wait, so an open sales popup defers
                // the next attempt by a full cycle.
                continue;
            }

            // 팝업 정보 가져오기
            yield return StartCoroutine(Http_Login.IE_Req_Popup());

            // Each popup entry is wrapped in a SalesPopupInfo and serialized to JSON for the lobby
            // popup queue.
            if (HttpResponseManager.instance.res_popup.popup != null)
            {
                int i = 0;
                while ( i < HttpResponseManager.instance.res_popup.popup.Count)
                {
                    SalesPopup.SalesPopupInfo popupInfo = new SalesPopup.SalesPopupInfo();
                    popupInfo.popup = HttpResponseManager.instance.res_popup.popup[i];
                    string info = JsonConvert.SerializeObject(popupInfo);

                    SV.LOBBY_ENTER_POPUPS.Add(LobbyHelper.GetLobbyPopupsForm(PopUpType.Sales_Popup, info));
                    // The active popup count is checked again for each entry, so the queue is
                    // opened only when no popup is already showing at that moment.
                    if (LobbySystemManager.instance.GetActivePopupCounts() == 0)
                    {
                        LobbySystemManager.instance.OpenLobbyEnterPopups();
                    }
                    i++;
                }
            }
        }
    }
}
