/*
 * Adds two t14 manager hooks: one loads the win popup from a downloaded asset bundle, and the
 * other routes a bonus share to a share type by the current spin status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZALDAREX.Casino;
using NewInGame;

public class SlotManager_t14 : SlotManager {

	public override IEnumerator LoadWinMsgBundle(){
		yield return StartCoroutine(DownloadManager.Instance.WaitDownload("WinPopUp.assetBundle"));

		AssetBundle m_Bundle = null;

		WWW www = DownloadManager.Instance.GetWWW("WinPopUp.assetBundle");
		m_Bundle = www.assetBundle;

		// A missing bundle skips setup; an existing ctrl_pop is reused and only initialised again.
		if (m_Bundle != null) {
			UnityEngine.Object prefab = m_Bundle.LoadAsset("WinPopUp");
			GameObject go = Instantiate(prefab) as GameObject;
			go.name = prefab.name;
			go.SetActive(true);

			if(ctrl_pop == null)
				ctrl_pop = go.AddComponent<SlotPopupController>();
			ctrl_pop.Init(this, go.GetComponent<WinPopUp>());
		}
	}

	public override void OnBtn_FacebookShare_WildPopup(long _coins = 0)
	{
		// Zero or negative amounts share nothing. Status WS uses bonus_spin, WW and BN use
		// bonus_game, and any other status does nothing.
		if(_coins <= 0)
		{
			return;
		}

		string _status = this.actCommon.data_spin.status.now_status;
		if(_status == "WS")
		{
			LobbySystemManager.instance.FaceBookShare(FacebookShareType.bonus_spin, Dev_m_Type, _coins, MonoSingleton<HttpResponseManager>.instance.my_common.exp_info.level);
		}
		else if (_status == "WW" || _status == "BN")
		{
			LobbySystemManager.instance.FaceBookShare(FacebookShareType.bonus_game, Dev_m_Type, _coins, MonoSingleton<HttpResponseManager>.instance.my_common.exp_info.level);
		}
	}
}
