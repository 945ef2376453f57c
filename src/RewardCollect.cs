/*
 * Shows a collected reward. SetRewardInfo deserializes a JSON string into popupInfo and sets the
 * icon and label from its reward type and quantity. The intro animation and coin sound play on the
 * first Start and on every later enable, while disabling clears the info and display. Closing can
 * first forward a named message to another popup.
 */
using ZALDAREX.Casino;
using Newtonsoft.Json;
using Spine.Unity;
using UnityEngine;

public class RewardCollect : MonoBehaviour
{
    public SkeletonAnimation spin_anim;

    public UISprite sp_itemIcon;
    public UILabel lb_rewardDesc;

    private bool _isStarted=false;

    RewardPopupInfo popupInfo = new RewardPopupInfo();

    //Events
    void OnEnable()
    {
        // On first activation OnEnable runs before Start, so the flag stops the animation from
        // playing twice.
        if (_isStarted)
        {
            PlayAnim();
        }
    }

    void OnDisable()
    {
        // methodNameInCommon is not cleared, but with closeEventTarget back to None the close
        // handler forwards nothing.
        popupInfo.Clear();
        lb_rewardDesc.text = string.Empty;
        sp_itemIcon.spriteName = string.Empty;
    }

    void Start()
    {
        PlayAnim();
        _isStarted = true;
    }

    public void OnCloseClick()
    {
        // A message is sent only when both the target and the method name are set; the popup
        // closes either way.
        if(popupInfo.closeEventTarget != PopUpType.None && !string.IsNullOrEmpty(popupInfo.methodNameInCommon))
        {
            ZALDAREX.Casino.LobbySystemManager.instance.SendMessageToPopup
            (popupInfo.closeEventTarget, popupInfo.methodNameInCommon, null);
        }
        ZALDAREX.Casino.LobbySystemManager.instance.ClosePopup(PopUpType.RewardCollect);
    }

    //Functions
    private void PlayAnim()
    {        
        // Initialize(true) resets the skeleton, so the intro plays once and then the loop is
        // queued to follow it.
        spin_anim.Initialize(true);
        spin_anim.state.SetAnimation(0, "bonus_popup_1", loop: false);
        spin_anim.state.AddAnimation(0, "bonus_popup_2", loop: true, delay: 0);
        MonoSingleton<LobbySoundManager>.instance.playSfx(GameSetting.CLIP_COLLECT_COINS, false);
    }

    public void SetRewardInfo(string value)
    {
        // Replaces the whole object; fields missing from the JSON keep the constructor defaults.
        popupInfo = JsonConvert.DeserializeObject<RewardPopupInfo>(value);

        SetItem(popupInfo.rewardType, popupInfo.rewardItemQuantity);
    }

    private void SetItem(ItemType rt, float quantity)
    {
        // With no reward type the icon and label keep their current values, which are empty after
        // OnDisable.
        if(rt == ItemType.None)
        {
            return;
        }

        sp_itemIcon.spriteName = LobbyHelper.GetItemImageName(rt);
        sp_itemIcon.MakePixelPerfect();
        lb_rewardDesc.text = LobbyHelper.GetItemFullNameInRewardForm(rt, quantity);
    }

    //Internal class
    public class RewardPopupInfo
    {
        public PopUpType closeEventTarget;
        public string methodNameInCommon;
        public float rewardItemQuantity;
        public ItemType rewardType;

        public RewardPopupInfo()
        {
            closeEventTarget = PopUpType.None;

            rewardItemQuantity = 0;
            rewardType = ItemType.None;
        }

        public void Clear()
        {
            closeEventTarget = PopUpType.None;

            this.rewardItemQuantity = 0;
            this.rewardType = ItemType.None;
        }
    }
}
