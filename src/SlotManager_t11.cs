/*
 * Loads the win popup from a downloaded asset bundle and binds it to a popup controller, and
 * starts a spin. Starting runs the common setup, may play start sounds, starts every reel tween,
 * records a minimum-time deadline, then requests the spin.
 */
using UnityEngine;
using System.Collections;
using NewSeasonSlot.comm;

public class SlotManager_t11 : NewInGame.SlotManager
{		
	public override IEnumerator LoadWinMsgBundle()
	{
		yield return StartCoroutine (DownloadManager.Instance.WaitDownload ("WinPopUp.assetBundle"));

		AssetBundle m_Bundle = null;
		WWW www = DownloadManager.Instance.GetWWW ("WinPopUp.assetBundle");
		m_Bundle = www.assetBundle;

		if (m_Bundle != null) {
			Object obj = m_Bundle.LoadAsset ("WinPopUp");
			GameObject go = Instantiate (obj) as GameObject;
			go.name = obj.name;
			go.SetActive (true);

			// An existing ctrl_pop is reused; a base SlotPopupController is added only when none
			// is set.
			if (ctrl_pop == null) {
				ctrl_pop = go.AddComponent<NewInGame.SlotPopupController> ();
			}
			ctrl_pop.Init (this, go.GetComponent<WinPopUp> ());
		}
	}

	public override IEnumerator InitActCommonAndSpinStart()
	{
		// common process
		yield return StartCoroutine(actCommon.InitActCommon());

		// The inner test reduces to next_status not being WS, so sounds are skipped only when data
		// exists and next_status is WS.
		if ( this.actCommon.dict_spin == null ||
			this.actCommon.dict_spin.Count == 0 ||
			this.actCommon.data_spin == null ||
			( ( this.actCommon.data_spin.status.now_status != "WS" && this.actCommon.data_spin.status.next_status != "WS" )
			 || ( this.actCommon.data_spin.status.now_status == "WS" && this.actCommon.data_spin.status.next_status != "WS" ) ) )
		{
			// first spin start
			this.ctrl_sound.Play(NewInGame.SoundCtrlType.bgm_spin);
			this.ctrl_sound.Play(NewInGame.SoundCtrlType.spin_start);
		}

		System.GC.Collect ();

		for(int i=0; i<this.reels.Length; i++)
		{
			this.reels[i].StartTween();
		}

		// DateTime ticks are 100 ns, so SpinMinSec 1.5 gives 15,000,000 ticks.
		long minTick = (long)(this.SpinMinSec * 10000000.0f);

		this.nMinimum_TimeTick = System.DateTime.Now.Ticks + minTick;

		this._requestSpin();

		yield break;
	}
}
