namespace NewInGame
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;
	using ZALDAREX.Casino;

	/// <summary>
	/// The buttons and labels of a machine: the spin button and its faces per mode, the bet, the win
	/// and jackpot labels. Themes declare their own extra buttons and override the setters.
	/// </summary>
	public class SlotController : MonoBehaviour
	{
		public SlotManager mgr;
		public Button btnSpin;
		public Text szBtnCount;
		public Sprite spinSprite_Spin;
		public Sprite spinSprite_Auto;
		public Text txtTotalBet;
		public Text txtWinCoin;
		public Text txtJackpot;
		public ThemeInfoPopUp popup_ThemeInfo;
		public int nBet;
		[NonSerialized] public bool isBtnSpinDown;
		protected SpinButtonStatus _spinbtnStatus;
		/// <summary>The bets allowed at the player's level, lowest first.</summary>
		protected List<int> arrBet = new List<int>();

		public virtual string szFormat(long _money)
		{
			return "$" + _money.ToString("#,##0");
		}

		/// <summary>True while a wild mode goes on into the next spin (bets stay as they are).</summary>
		public virtual bool Check_WildMode()
		{
			if (mgr.actCommon.data_spin == null)
				return false;
			SpinStatusInfo s = mgr.actCommon.data_spin.status;
			return (s.now_status == "WS" || s.now_status == "WW") && s.now_status == s.next_status;
		}

		public virtual void InitSpinBtn()
		{
			btnSpin.interactable = true;
			SetSpinBtnSprite_Normal();
		}

		public void SetSpinBtnSprite_Normal()
		{
			btnSpin.image.sprite = mgr.isAutoSpining ? spinSprite_Auto : spinSprite_Spin;
		}

		// the spin button's count per mode: the plain machine shows it on szBtnCount
		public virtual void SetBtn_ModeChange_NM_FS(int _cnt) { szBtnCount.text = _cnt.ToString(); }
		public virtual void SetBtn_ModeChange_NM_WS(int _cnt) { szBtnCount.text = _cnt.ToString(); }
		public virtual void SetBtn_ModeChange_NM_WW(int _cnt) { szBtnCount.text = _cnt.ToString(); }
		public virtual void SetBtn_ModeCount_FS(int _cnt) { szBtnCount.text = _cnt.ToString(); }
		public virtual void SetBtn_ModeCount_WS(int _cnt) { szBtnCount.text = _cnt.ToString(); }
		public virtual void SetBtn_ModeCount_WW(int _cnt) { szBtnCount.text = _cnt.ToString(); }
		public virtual void SetBtn_ModeEnd_WS_FS(int _cnt) { szBtnCount.text = _cnt.ToString(); }
		public virtual void SetBtn_ModeEnd_WW_FS(int _cnt) { szBtnCount.text = _cnt.ToString(); }
		public virtual void SetBtn_ModeEnd_FS_NM() { SetBtn_ModeNormal(); }
		public virtual void SetBtn_ModeEnd_WS_NM() { SetBtn_ModeNormal(); }
		public virtual void SetBtn_ModeEnd_WW_NM() { SetBtn_ModeNormal(); }

		public virtual void SetBtn_ModeNormal()
		{
			szBtnCount.text = string.Empty;
			SetSpinBtnSprite_Normal();
		}

		public virtual void SetUnActivityButtons_for_InfoPopUp() { btnSpin.interactable = false; }
		public virtual void SetActivityButtons_for_InfoPopUp() { btnSpin.interactable = true; }
		public virtual void SetUnActivityButtons_for_SpinStart() { }
		public virtual void SetActivityButtons_for_SpinStop() { }

		/// <summary>Spin (S01/S03) takes presses, the disabled ones not; bets unlock only in S01.</summary>
		public virtual void SetSpinButton(SpinButtonStatus _status)
		{
			_spinbtnStatus = _status;
			btnSpin.interactable = _status == SpinButtonStatus.S01_SPIN || _status == SpinButtonStatus.S03_STOP;
			if (_status == SpinButtonStatus.S01_SPIN && !mgr.isAutoSpining)
				SetActivityButtons_for_SpinStop();
			else
				SetUnActivityButtons_for_SpinStart();
		}

		/// <summary>In a bonus mode the spin button takes presses again; bets stay locked.</summary>
		public virtual void SetSpinButton_NotNM()
		{
			_spinbtnStatus = SpinButtonStatus.S01_SPIN;
			btnSpin.interactable = true;
			SetUnActivityButtons_for_SpinStart();
		}

		/// <summary>Pointer down on a spin button; the release (OnBtnSpin_Up) acts on it.</summary>
		public void OnBtnSpin_Down()
		{
			isBtnSpinDown = true;
		}

		public virtual void OnBtnSpin_Up()
		{
			if (!isBtnSpinDown)
				return;
			isBtnSpinDown = false;
			SlotActCommon act = mgr.actCommon;
			StepActionType step = act.GetStep;
			if (!mgr.isSpining)
			{
				if (step == StepActionType.Result_CoinUp)
				{
					SetSpinButton(SpinButtonStatus.S04_STOP_DISABLE);
					act.SetStep(StepActionType.Result_EndCoinUp);
				}
				else if (step == StepActionType.Result_NotWin || step == StepActionType.PayLine)
				{
					act.isWaitPassSpin = true;
					act.SetStep(step == StepActionType.PayLine ? StepActionType.PayLine_Out : StepActionType.Result_NotWin_out);
				}
				else if (step == StepActionType.Ready)
					mgr.OnBtnSpin();
				else
					return;
			}
			else if (act.bMinLimitSpinTime && step == StepActionType.Spin)
				act.bMinLimitSpinTime = false;
			else if (step == StepActionType.SpinReelEffection)
				act.SetStep(StepActionType.SpinReelEffect_Stop);
			else
				return;
			mgr.ctrl_sound.Play(SoundCtrlType.click);
		}

		/// <summary>
		/// Auto spin on or off; turning it on outside a spin acts as a release of the spin button
		/// (Ready spins, a shown result moves on to the next spin), but lets a count-up run.
		/// </summary>
		public void OnBtn_AutoSpin()
		{
			mgr.isAutoSpining = !mgr.isAutoSpining;
			SetSpinBtnSprite_Normal();
			if (mgr.isAutoSpining && !mgr.isSpining && mgr.actCommon.GetStep != StepActionType.Result_CoinUp)
			{
				isBtnSpinDown = true;
				OnBtnSpin_Up();
			}
		}

		public virtual void OnBtn_InfoPopUp()
		{
			mgr.ctrl_sound.Play(SoundCtrlType.click);
			bool open = !popup_ThemeInfo.gameObject.activeSelf;
			popup_ThemeInfo.gameObject.SetActive(open);
			if (open)
			{
				SetUnActivityButtons_for_InfoPopUp();
				popup_ThemeInfo.OnOpenFirstPage();
			}
			else
				SetActivityButtons_for_InfoPopUp();
		}

		public virtual void BetButtonMinus() { mgr.ctrl_sound.Play(SoundCtrlType.click); decreaseBetMoney(); }
		public virtual void BetButtonPlus() { mgr.ctrl_sound.Play(SoundCtrlType.click); increaseBetMoney(); }
		public virtual void BetButtonMax() { mgr.ctrl_sound.Play(SoundCtrlType.click); increaseMaxBetMoney(); }

		/// <summary>
		/// The bets of the select reply (bet_arr entries [unlock level, bet]) open at the player's
		/// level; the bet stays if still allowed, else the last one played or the lowest is taken.
		/// </summary>
		public void setArrBetMoney()
		{
			arrBet.Clear();
			int level = HttpResponseManager.instance.my_common.exp_info.level;
			foreach (List<int> b in HttpResponseManager.instance.res_select_slots.bet_arr ?? new List<int>[0])
				if (b.Count > 1 && b[0] <= level)
					arrBet.Add(b[1]);
			arrBet.Sort();
			if (arrBet.Count == 0)
				arrBet.Add(Math.Max(nBet, 1));
			int last = (int)Singleton<GlobalGameModel>.Instance.lastBetAmount;
			SetBet(arrBet.Contains(nBet) ? nBet : arrBet.Contains(last) ? last : arrBet[0]);
		}

		public void decreaseBetMoney() { SetBet(arrBet[Math.Max(0, arrBet.IndexOf(nBet) - 1)]); }
		public void increaseBetMoney() { SetBet(arrBet[Math.Min(arrBet.Count - 1, arrBet.IndexOf(nBet) + 1)]); }
		public void increaseMaxBetMoney() { SetBet(arrBet[arrBet.Count - 1]); }

		void SetBet(int _bet)
		{
			if (mgr.isSpining || Check_WildMode())
				return;
			nBet = _bet;
			Singleton<GlobalGameModel>.Instance.lastBetAmount = _bet;
			txtTotalBet.text = szFormat(_bet);
		}

		/// <summary>The jackpot of the spin reply (jb_value) on the jackpot label.</summary>
		public void Set_ResJackpot(object _jb_value)
		{
			long v;
			if (_jb_value != null && long.TryParse(_jb_value.ToString(), out v))
				txtJackpot.text = szFormat(v);
		}
	}
}
