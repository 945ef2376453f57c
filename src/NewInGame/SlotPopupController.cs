/*
 * Shows win and jackpot popups on the WinPopUp view that SlotManager.LoadWinMsgBundle passes to
 * Init, which must run before any other call because they all read view. Each show coroutine opens
 * its panel, writes the coins in the controller's szFormat, waits the given seconds, then closes
 * the panel through ClosePopup.
 */
namespace NewInGame
{
	using System;
	using System.Collections;
	using UnityEngine;

	/// <summary>Shows the machine's win and jackpot popups on the WinPopUp view.</summary>
	public class SlotPopupController : MonoBehaviour
	{
		public SlotManager parent;
		public WinPopUp view;

		public void Init(SlotManager _mgr, WinPopUp _view)
		{
			parent = _mgr;
			view = _view;
			view.popWin.gameObject.SetActive(false);
			view.popJackpot.gameObject.SetActive(false);
		}

		public virtual void ClosePopup(POPUP_STATE _ui)
		{
			if (_ui == POPUP_STATE.POPUP_WIN)
				view.popWin.gameObject.SetActive(false);
			else if (_ui == POPUP_STATE.POPUP_JACKPOT)
				view.popJackpot.gameObject.SetActive(false);
		}

		/// <summary>A win popup with its coins for _sec, then closed.</summary>
		public virtual IEnumerator ShowPopUp(WinPopUpType _type, long _coin, float _sec)
		{
			view.popWin.gameObject.SetActive(true);
			view.popWin.text = _type + " " + parent.ctrl.szFormat(_coin);
			yield return new WaitForSeconds(_sec);
			ClosePopup(POPUP_STATE.POPUP_WIN);
		}

		public virtual IEnumerator ShowPopUp(WinPopUpType _type)
		{
			// The coins are read from actCommon when this is called, not when the returned
			// enumerator is run.
			return ShowPopUp(_type, parent.actCommon.WinPayTotal, 2f);
		}

		public virtual IEnumerator ShowJackpot(string _type, long _coins, float _sec, Action _act = null)
		{
			view.popJackpot.gameObject.SetActive(true);
			view.popJackpot.text = _type + " JACKPOT " + parent.ctrl.szFormat(_coins);
			yield return new WaitForSeconds(_sec);
			ClosePopup(POPUP_STATE.POPUP_JACKPOT);
			// The callback runs only after the panel closes; stopping the coroutine during the
			// wait skips both.
			if (_act != null)
				_act();
		}
	}
}
