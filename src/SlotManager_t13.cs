/*
 * Loads the win popup from a downloaded asset bundle and picks a share type for the wild popup.
 * LoadWinMsgBundle is a coroutine that waits for the bundle download, then instantiates the
 * WinPopUp prefab. It binds the new popup to ctrl_pop, adding a SlotPopupController only when none
 * is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NewInGame;
using ZALDAREX.Casino;

public class SlotManager_t13 : SlotManager
{
    public override IEnumerator LoadWinMsgBundle()
    {
        yield return StartCoroutine(DownloadManager.Instance.WaitDownload("WinPopUp.assetBundle"));

        AssetBundle m_Bundle = null;
        WWW www = DownloadManager.Instance.GetWWW("WinPopUp.assetBundle");
        m_Bundle = www.assetBundle;

        // A missing bundle ends the coroutine silently, leaving ctrl_pop as it was.
        if (m_Bundle != null)
        {
            UnityEngine.Object obj = m_Bundle.LoadAsset("WinPopUp");
            GameObject go = GameObject.Instantiate(obj) as GameObject;
            go.name = obj.name;
            go.SetActive(true);

            if (ctrl_pop == null)
            {
                ctrl_pop = go.AddComponent<SlotPopupController>();
            }
            // Init runs even when ctrl_pop already existed, binding it to this newly created
            // popup.
            ctrl_pop.Init(this, go.GetComponent<WinPopUp>());
        }
    }
    public override void OnBtn_FacebookShare_WildPopup(long _coins = 0)
    {
        // Zero or negative coins share nothing; WS, W1, W2 and W3 use bonus_game, WW uses
        // bonus_spin, and any other status does nothing.
        if(_coins <=0)
            return;

        if (actCommon.data_spin.status.now_status == "WS" 
            || actCommon.data_spin.status.now_status == "W1"
            || actCommon.data_spin.status.now_status == "W2"
            || actCommon.data_spin.status.now_status == "W3")
        {
            LobbySystemManager.instance.FaceBookShare(FacebookShareType.bonus_game, Dev_m_Type, _coins, ZALDAREX.Casino.HttpResponseManager.instance.my_common.exp_info.level);
        }
        else if(actCommon.data_spin.status.now_status == "WW")
        {
            LobbySystemManager.instance.FaceBookShare(FacebookShareType.bonus_spin, Dev_m_Type, _coins, ZALDAREX.Casino.HttpResponseManager.instance.my_common.exp_info.level);
        }
    }
}
