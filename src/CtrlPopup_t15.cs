/*
 * Runs the jackpot result popup for this slot. Closing it hides both spine animations, the coin
 * text, the back object and the background together. The share and close button handlers each play
 * a click sound before closing, and sharing first passes the shared congratulation coin amount.
 * ShowJackpot ends at once without showing anything.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using NewInGame;


public class CtrlPopup_t15 : SlotPopupController
{
	public SlotActCommon_t15 actCommon15;

	public SlotSpineAni[] jackpotResultPopup;
	public Text sz_Coins;
	public GameObject bg;

	public GameObject Back;


	//--------------------------------------------------------------------------------------
	// 잭팟
	//--------------------------------------------------------------------------------------
	public override void ClosePopup(POPUP_STATE _ui)
	{
		// Only the jackpot state is handled, and any other state leaves every object as it is.
		// Needs at least two entries in jackpotResultPopup.
		if( _ui == POPUP_STATE.POPUP_JACKPOT )
		{
			jackpotResultPopup[0].gameObject.SetActive(false);
			jackpotResultPopup[1].gameObject.SetActive(false);
			sz_Coins.gameObject.SetActive(false);
			Back.SetActive(false);
			bg.SetActive(false);
		}
	}
	public void OnWildShare()
	{
		parent.ctrl_sound.Play(SoundCtrlType.click);
		parent.OnBtn_FacebookShare_WildPopup(parent.actCommon.Coins_Congratulation);
		ClosePopup(POPUP_STATE.POPUP_JACKPOT);
	}
	public void OnCloseWild()
	{
		parent.ctrl_sound.Play(SoundCtrlType.click);
		ClosePopup(POPUP_STATE.POPUP_JACKPOT);
	}

	// jackpot 연출.
	public override IEnumerator ShowJackpot(string _type, long _coins, float _sec, System.Action _act = null)
	{
		yield break;
	}
}
