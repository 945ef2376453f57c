/*
 * Compares two accounts side by side before a merge. One column shows the account from the
 * Facebook registration check response, and the other shows the current session, each with level,
 * uppercased VIP name, and coin and diamond amounts in KMB form. Cancel logs out of Facebook and
 * closes the comparison. Connect opens the merge notice for the other account.
 */
using UnityEngine;

namespace ZALDAREX.Casino
{
    public class MergeCompare : MonoBehaviour
    {
        /// <summary>
        /// Cached in Awake, so it is set before OnEnable calls SetInfo.
        /// </summary>
        HttpResponseManager _httpResponM;

        public UILabel lb_fc_level;
        public UILabel lb_fc_vip; 
        public UILabel lb_fc_coin;
        public UILabel lb_fc_diamond;

        public UILabel lb_cr_level;
        public UILabel lb_cr_vip;
        public UILabel lb_cr_coin;
        public UILabel lb_cr_diamond;

        void Awake()
        {
            _httpResponM = MonoSingleton<HttpResponseManager>.instance;
        }

        void OnEnable()
        {
            SetInfo();
        }

        public void SetInfo()
        {
            // Closes any open merge notice first, so re-enabling the comparison leaves only this
            // popup showing.
            LobbySystemManager.instance.ClosePopup(PopUpType.MergeNoti);

            SetFacebookInfo();
            SetCurrentInfo();
        }

        void SetFacebookInfo()
        {
            // The fc labels read the linked account from res_facebook_regist_check, while
            // SetCurrentInfo reads my_common for the cr labels.
            lb_fc_level.text = _httpResponM.res_facebook_regist_check.f_resource.level.ToString("n0");
            lb_fc_vip.text = _httpResponM.res_facebook_regist_check.f_vip.vip_name.ToUpper();
            lb_fc_coin.text = LobbyHelper.GetAmountInKMBForm(_httpResponM.res_facebook_regist_check.f_resource.coin);
            lb_fc_diamond.text = LobbyHelper.GetAmountInKMBForm(_httpResponM.res_facebook_regist_check.f_resource.diamond);
        }

        void SetCurrentInfo()
        {
            lb_cr_level.text = _httpResponM.my_common.exp_info.level.ToString("n0");
            lb_cr_vip.text = _httpResponM.my_common.vip_info.vip_name.ToUpper();
            lb_cr_coin.text = LobbyHelper.GetAmountInKMBForm(_httpResponM.my_common.resource_info.coin);
            lb_cr_diamond.text = LobbyHelper.GetAmountInKMBForm(_httpResponM.my_common.resource_info.diamond);
        }

        public void OnCancelClick()
        {
            MonoSingleton<LobbySoundManager>.instance.PlayButtonClickSound();

            // to login. Logout and reset resources.
            MonoSingleton<FacebookManager>.instance.LogOutFaceBook(false);

            GlobalGameController.SetLoadingScene(false);
            // Runs after the Facebook logout above, so the comparison closes only once the session
            // is reset.
            LobbySystemManager.instance.ClosePopup(PopUpType.MergeCompare);
        }

        public void OnConnectClick()
        {
            MonoSingleton<LobbySoundManager>.instance.PlayButtonClickSound();

            // Passes the AnotherAccount type name as the argument to the notice's OpenNotiByString
            // handler; this method does not close the comparison itself.
            LobbySystemManager.instance.OpenPopup(PopUpType.MergeNoti, false, "OpenNotiByString", MergeNotification.MergeNotiType.AnotherAccount.ToString());
        }
    }
}
