using ZALDAREX.Casino;
using Newtonsoft.Json;
using Spine;
using Spine.Unity;
using System;
using System.Collections;
using UnityEngine;

public class Lotto_JackpotPopup : MonoBehaviour
{
    public Lotto lotto;
    public SkeletonAnimation popup_anim;
    public SkeletonAnimation btn_anim;
    public UILabel lb_reward_coin;
    public GameObject btn_Back;

    public GameObject btn_close;
    public GameObject btn_share;
    bool _isStarted;
    public bool isCheckClose;

    JackpotPopupInfo popupInfo = new JackpotPopupInfo();

    void OnEnable()
    {
        // Start plays the first run, so this guard keeps the first enable from starting a second
        // coroutine; later re-enables replay the animation.
        if (_isStarted) StartCoroutine(PlayAnim());
    }

    void OnDisable()
    {
        // Clears the reward text while hidden so the label is not rendered with stale content.
        lb_reward_coin.text = string.Empty; // 렌더러 에러 방지 용도
    }

    void Start()
    {
        StartCoroutine(PlayAnim());
        _isStarted = true;
        isCheckClose = false;
    }
    #region Event
    void OnJactpotSpineAnimComplete(TrackEntry trackEntry)
    {
        if (trackEntry.Animation.Name.Contains("jackpot_lotto_3"))
        {
            ZALDAREXTools.SetActive(lotto.myGameObjects.bg, false);
            LobbySystemManager.instance.ClosePopup(PopUpType.Lotto_Jackpot);
        }
    }

    #endregion
    IEnumerator PlayAnim()
    {
        // The opener enables the popup, then hands it its info (SetRewardInfo): the layout waits
        // a frame for it.
        yield return null;

        // reset
        isCheckClose = false;
        // is_btn picks between the close, share and button-animation set and the single back
        // button; the two groups are never shown together.
        ZALDAREXTools.SetActive(btn_anim.gameObject, popupInfo.is_btn);
        ZALDAREXTools.SetActive(btn_close, popupInfo.is_btn);
        ZALDAREXTools.SetActive(btn_share, popupInfo.is_btn);
        ZALDAREXTools.SetActive(btn_Back, !popupInfo.is_btn);

        // popup anim
        popup_anim.Initialize(true);

        popup_anim.state.SetAnimation(0, "jackpot_lotto_1", false);
        popup_anim.state.AddAnimation(0, "jackpot_lotto_2", true, 0);

        // 100000000 ticks is 10 seconds, so the popup closes by itself after 10 s unless a close
        // or share click ends the wait first.
        long timeTick = 100000000 + DateTime.Now.Ticks;
        while (!isCheckClose && timeTick > DateTime.Now.Ticks)
        {
            yield return null;
        }

        lb_reward_coin.text = string.Empty;

        ZALDAREXTools.SetActive(btn_anim.gameObject, false);
        ZALDAREXTools.SetActive(btn_close, false);
        ZALDAREXTools.SetActive(btn_share, false);
        ZALDAREXTools.SetActive(btn_Back, false);
        popup_anim.state.SetAnimation(0, "jackpot_lotto_3", false);
        // The Complete handler is added again on every run, so a popup that is re-enabled several
        // times will call it several times; only the jackpot_lotto_3 check keeps earlier
        // animations from closing it.
        popup_anim.state.Complete += OnJactpotSpineAnimComplete;
    }

    public void SetRewardInfo(string value)
    {
        // SetRewardInfo must run in the frame the popup is enabled, before PlayAnim reads is_btn
        // from popupInfo; without it the previous popup's info stays (before any, the default
        // info hides the three buttons and shows back).
        popupInfo = JsonConvert.DeserializeObject<JackpotPopupInfo>(value);
        lb_reward_coin.text = "$ " + popupInfo.jp_reward.ToString("n0");
    }
    public void OnCloseClick()
    {
        isCheckClose = true;
    }
    /// <summary>
    /// Sharing also ends the wait, so the closing animation starts at the same time as the share.
    /// </summary>
    public void OnShareClick()
    {
        OnCloseClick();
        LobbySystemManager.instance.FaceBookShare(FacebookShareType.lotto, 0, popupInfo.jp_reward, HttpResponseManager.instance.my_common.exp_info.level);
    }

    public class JackpotPopupInfo
    {
        public long jp_reward;
        public bool is_btn;
    }

}
