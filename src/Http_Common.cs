/*
 * Inspects each raw HTTP reply string twice: once for spin-related message ids and once for error
 * codes. Spin ids bump a spin counter on the notice scroller and send analytics events. Error
 * codes show alerts that can log the user out and reload the login scene. Checker is the entry
 * point, and each check parses the same string on its own.
 */
using Newtonsoft.Json;

/// <summary>
/// Reply shape read only when msgid is "50041", for its stake, win and spin status fields.
/// </summary>
public class _Custom_ResSpinDataInfo : ZALDAREX.Casino.P_Common_Info
{
    public long allget_money;
    public long use_money;
    public long getspin_money;
    public NewInGame.SpinStatusInfo status;
}
public class Http_CommonCallback : Singleton<Http_CommonCallback>
{
    /// <summary>
    /// Starts as "NONE" and changes only after the user dismisses the "9005" alert.
    /// </summary>
    public string lastError = "NONE";
	/// <summary>
	/// Null values in the JSON are skipped during parsing, so those fields keep their defaults.
	/// </summary>
	private Newtonsoft.Json.JsonSerializerSettings jsonSettings = new Newtonsoft.Json.JsonSerializerSettings { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore };

    public void Checker(string data)
    {
        // Packet handling runs first. Its early return when no user id is set does not stop
        // Check_Error from running.
        Check_Packet(data);
        Check_Error(data);
    }
    void Check_Packet(string data)
    {
        if (string.IsNullOrEmpty(SV.MY_INFO.id) == true)
        {
            //로비씬에서 아직 uid를 받지 못했을 때 스핀 패킷이 도착했다면 
            //스핀완료 패킷에는 내부적으로 uid를 식별하는 키 값이 없기때문에 다른 유저에게 스핀패킷이 가게됨
            //이럴경우 scenehandler 에서 불러오는중 Loading_A 를 지나쳐버리기때문에 로비씬 화면으로 다이렉트로 떨어지는 사태 발생
            //이걸 방지하기 위해 로비씬에서 로그인처리가 완료되지 않았을 경우는 어떠한 패킷도 처리하지 않음
            return;
        }
        var header = JsonConvert.DeserializeObject<ZALDAREX.Casino.P_Common_Info>(data, jsonSettings);
        if (header == null) return;
        
        if (header.msgid == "50041")
        {
            if (NoticeScrollController.instance != null)
                NoticeScrollController.instance.AddSpinCount();

            OneSignalNotificationController.SetCommonTags();
            
            //탭조이 애널리틱스 처리
            var spinStatusCheck = JsonConvert.DeserializeObject<_Custom_ResSpinDataInfo>(data);
            if(spinStatusCheck != null)
            {
                // A status other than "FS" logs a paid play with stake and win, while "FS" logs a
                // free play with the win only. Each event is sent twice, once with lastThemeId and
                // once with theme id 0.
                if(spinStatusCheck.status.now_status != "FS")
                {
                    TapjoyAnalyticController.Instance.TrackEvent_ThemePlay(Singleton<GlobalGameModel>.Instance.lastThemeId, spinStatusCheck.use_money, spinStatusCheck.getspin_money);
                    TapjoyAnalyticController.Instance.TrackEvent_ThemePlay(0, spinStatusCheck.use_money, spinStatusCheck.getspin_money);
                }
                else
                {
                    TapjoyAnalyticController.Instance.TrackEvent_ThemeFreePlay(Singleton<GlobalGameModel>.Instance.lastThemeId, spinStatusCheck.getspin_money);
                    TapjoyAnalyticController.Instance.TrackEvent_ThemeFreePlay(0, spinStatusCheck.getspin_money);
                }            
            }
        }
        else if(header.msgid == "60031")
        {
            if (MonoSingleton<NoticeScrollController>.instance != null)
                MonoSingleton<NoticeScrollController>.instance.AddSpinCount();
        }
    }
    void Check_Error(string data)
    {
        var re = JsonConvert.DeserializeObject<ZALDAREX.Casino.P_err_msg>(data, jsonSettings);

        //Http_ 로 불러온 모든 값이 반드시 해당 배열에 포함되어진다고 가정
        if (re == null)
        {
            return;
        }
        else if (re.err_code == "9005")
        {
            // Setting lastError, the Facebook logout and the scene reload all run only in the
            // dismiss callback, so none of them happen until the user closes the alert.
            AlertMessageController.Show(re.err_msg, () =>
            {
                lastError = re.err_code;
                ZALDAREX.Casino.FacebookManager.instance.LogOutFaceBook(true);
                ZALDAREX.Casino.LoginSceneManager.ReloadScene();
            });
        }
        else if (re.err_code == "9999")
        {
            AlertMessageController.Show("The game server have been downed. Please check news of maintenance.\nGame will be restarted.", ZALDAREX.Casino.LoginSceneManager.ReloadScene);
        }
        else if (re.err_code != "NONE")
        {
            UnityEngine.Debug.Log(re.err_msg + " : " + re.err_desc);
        }
    }
}
