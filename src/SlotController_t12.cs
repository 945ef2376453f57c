/*
 * Drives the button bar of a slot screen. It decides which spin-type button is visible, which
 * buttons accept input, and how releasing the spin button maps onto the manager's current step.
 * Each mode method shows exactly one of the spin, auto, free-spin or WS buttons and hides the stop
 * button. SlotManager_t12 reads that visibility pattern to decide which reel set to drive. The
 * enable and disable helpers set interactable, raycastTarget and tint together. The mode-end
 * methods and SetSpinButton read mgr.isAutoSpining, so their layout depends on that flag being
 * current when they run.
 */
using NewInGame;
using UnityEngine;
using UnityEngine.UI;

public class SlotController_t12 : SlotController {
	//
	public Button bntInfo, bntBet_M, bntBet_P, bntBet_Max;
	/// <summary>
	/// Auto-spin and stop buttons, which take btnSpin's place in the layout instead of appearing
	/// beside it.
	/// </summary>
	public Button bntSpin_Auto, bntSpin_Stop;
	/// <summary>
	/// Visible only in the free-spin or WS modes. Their activeSelf state is what SlotManager_t12
	/// checks to tell the modes apart.
	/// </summary>
	public Button bntSpin_WS, bntSpin_FS;
	/// <summary>
	/// Remaining free-spin count shown on bntSpin_FS. It is emptied whenever the FS button is
	/// hidden.
	/// </summary>
	public Text szBtnCount_FS;
	//
	public Color buttonTrueColor;
	public Color buttonFalseColor;
	
	/// <summary>
	/// Re-enables the plain spin button for input and resets its sprite. Visibility is left to the
	/// mode methods.
	/// </summary>
	public override void InitSpinBtn() {
		btnSpin.interactable = true;
		btnSpin.image.raycastTarget = true;
		SetSpinBtnSprite_Normal();
	}

	/// <summary>
	/// Entering free spins from normal play: only the FS button stays visible, labelled with the
	/// count, so a _cnt of 10 shows "10".
	/// </summary>
	public override void SetBtn_ModeChange_NM_FS(int _cnt) {
		btnSpin.gameObject.SetActive(false);
		bntSpin_Stop.gameObject.SetActive(false);
		bntSpin_Auto.gameObject.SetActive(false);
		bntSpin_WS.gameObject.SetActive(false);
		bntSpin_FS.gameObject.SetActive(true);
		szBtnCount_FS.text = _cnt.ToString();

	}
	/// <summary>
	/// Entering WS from normal play hides every other spin control. _cnt is not displayed, and the
	/// FS label is cleared.
	/// </summary>
	public override void SetBtn_ModeChange_NM_WS(int _cnt) {
		btnSpin.gameObject.SetActive(false);
		bntSpin_Stop.gameObject.SetActive(false);
		bntSpin_Auto.gameObject.SetActive(false);
		bntSpin_WS.gameObject.SetActive(true);
		bntSpin_FS.gameObject.SetActive(false);
		szBtnCount_FS.text = string.Empty;
	}
	/// <summary>
	/// Same layout as the free-spin entry, called again to refresh the displayed count during the
	/// mode.
	/// </summary>
	public override void SetBtn_ModeCount_FS(int _cnt) {
		btnSpin.gameObject.SetActive(false);
		bntSpin_Stop.gameObject.SetActive(false);
		bntSpin_Auto.gameObject.SetActive(false);
		bntSpin_WS.gameObject.SetActive(false);
		bntSpin_FS.gameObject.SetActive(true);
		szBtnCount_FS.text = _cnt.ToString();
	}
	/// <summary>
	/// WS counterpart of the count refresh. The count is unused here, so only visibility is
	/// reasserted.
	/// </summary>
	public override void SetBtn_ModeCount_WS(int _cnt) {
		btnSpin.gameObject.SetActive(false);
		bntSpin_Stop.gameObject.SetActive(false);
		bntSpin_Auto.gameObject.SetActive(false);
		bntSpin_WS.gameObject.SetActive(true);
		bntSpin_FS.gameObject.SetActive(false);
		szBtnCount_FS.text = string.Empty;
	}
	/// <summary>
	/// Return to normal play: the auto button is shown when an auto run is active, and the spin
	/// button otherwise.
	/// </summary>
	public override void SetBtn_ModeEnd_FS_NM() {
		if (mgr.isAutoSpining) {
			btnSpin.gameObject.SetActive(false);
			bntSpin_Stop.gameObject.SetActive(false);
			bntSpin_Auto.gameObject.SetActive(true);
		} else {
			btnSpin.gameObject.SetActive(true);
			bntSpin_Stop.gameObject.SetActive(false);
			bntSpin_Auto.gameObject.SetActive(false);
		}
		bntSpin_WS.gameObject.SetActive(false);
		bntSpin_FS.gameObject.SetActive(false);
		szBtnCount_FS.text = string.Empty;
	}
	public override void SetBtn_ModeEnd_WS_NM() {
		if (mgr.isAutoSpining) {
			btnSpin.gameObject.SetActive(false);
			bntSpin_Stop.gameObject.SetActive(false);
			bntSpin_Auto.gameObject.SetActive(true);
		} else {
			btnSpin.gameObject.SetActive(true);
			bntSpin_Stop.gameObject.SetActive(false);
			bntSpin_Auto.gameObject.SetActive(false);
		}
		bntSpin_WS.gameObject.SetActive(false);
		bntSpin_FS.gameObject.SetActive(false);
		szBtnCount_FS.text = string.Empty;
	}
	/// <summary>
	/// Same layout as the mode-end methods, used for the plain normal state.
	/// </summary>
	public override void SetBtn_ModeNormal() {
		if (mgr.isAutoSpining) {
			btnSpin.gameObject.SetActive(false);
			bntSpin_Stop.gameObject.SetActive(false);
			bntSpin_Auto.gameObject.SetActive(true);
		} else {
			btnSpin.gameObject.SetActive(true);
			bntSpin_Stop.gameObject.SetActive(false);
			bntSpin_Auto.gameObject.SetActive(false);
		}
		bntSpin_WS.gameObject.SetActive(false);
		bntSpin_FS.gameObject.SetActive(false);
		szBtnCount_FS.text = string.Empty;
	}
	/// <summary>
	/// A WS round that ends into free spins switches straight to the FS button with its count.
	/// </summary>
	public override void SetBtn_ModeEnd_WS_FS(int _cnt) {
		btnSpin.gameObject.SetActive(false);
		bntSpin_Stop.gameObject.SetActive(false);
		bntSpin_Auto.gameObject.SetActive(false);
		bntSpin_WS.gameObject.SetActive(false);
		bntSpin_FS.gameObject.SetActive(true);
		szBtnCount_FS.text = _cnt.ToString();
	}

	/// <summary>
	/// Locks the spin and bet buttons while the info popup is open. The info button is left alone
	/// so it can close the popup again.
	/// </summary>
	public override void SetUnActivityButtons_for_InfoPopUp() {
		btnSpin.interactable = false;
		bntBet_M.interactable = false;
		bntBet_P.interactable = false;
		bntBet_Max.interactable = false;
		btnSpin.image.raycastTarget = false;
		bntBet_M.image.raycastTarget = false;
		bntBet_P.image.raycastTarget = false;
		bntBet_Max.image.raycastTarget = false;

		btnSpin.image.color = buttonFalseColor;
		bntBet_M.image.color = buttonFalseColor;
		bntBet_P.image.color = buttonFalseColor;
		bntBet_Max.image.color = buttonFalseColor;
	}
	public override void SetActivityButtons_for_InfoPopUp() {
		btnSpin.interactable = true;
		bntBet_M.interactable = true;
		bntBet_P.interactable = true;
		bntBet_Max.interactable = true;
		btnSpin.image.raycastTarget = true;
		bntBet_M.image.raycastTarget = true;
		bntBet_P.image.raycastTarget = true;
		bntBet_Max.image.raycastTarget = true;

		btnSpin.image.color = buttonTrueColor;
		bntBet_M.image.color = buttonTrueColor;
		bntBet_P.image.color = buttonTrueColor;
		bntBet_Max.image.color = buttonTrueColor;
	}
	/// <summary>
	/// Locks the info and bet buttons during a spin, so neither the bet nor the info popup can
	/// change mid-round. The spin controls themselves are handled by SetSpinButton.
	/// </summary>
	public override void SetUnActivityButtons_for_SpinStart() {

		bntInfo.interactable = false;
		bntBet_M.interactable = false;
		bntBet_P.interactable = false;
		bntBet_Max.interactable = false;
		bntInfo.image.raycastTarget = false;
		bntBet_M.image.raycastTarget = false;
		bntBet_P.image.raycastTarget = false;
		bntBet_Max.image.raycastTarget = false;

		bntInfo.image.color = buttonFalseColor;
		bntBet_M.image.color = buttonFalseColor;
		bntBet_P.image.color = buttonFalseColor;
		bntBet_Max.image.color = buttonFalseColor;
	}
	/// <summary>
	/// Undoes SetUnActivityButtons_for_SpinStart. SetSpinButton calls it only for the S01_SPIN
	/// status in manual play.
	/// </summary>
	public override void SetActivityButtons_for_SpinStop() {
		bntInfo.interactable = true;
		bntBet_M.interactable = true;
		bntBet_P.interactable = true;
		bntBet_Max.interactable = true;
		bntInfo.image.raycastTarget = true;
		bntBet_M.image.raycastTarget = true;
		bntBet_P.image.raycastTarget = true;
		bntBet_Max.image.raycastTarget = true;

		bntInfo.image.color = buttonTrueColor;
		bntBet_M.image.color = buttonTrueColor;
		bntBet_P.image.color = buttonTrueColor;
		bntBet_Max.image.color = buttonTrueColor;
	}

	/// <summary>
	/// Sets input state and tint of the spin, stop and auto buttons together, whichever of them is
	/// visible. SlotManager_t12 disables all three as a spin starts.
	/// </summary>
	public void SetActiveButton_Spin (bool isCheck) {
		if (isCheck) {
			btnSpin.interactable = true;
			bntSpin_Stop.interactable = true;
			bntSpin_Auto.interactable = true;

			btnSpin.image.raycastTarget = true;
			bntSpin_Stop.image.raycastTarget = true;
			bntSpin_Auto.image.raycastTarget = true;

			btnSpin.image.color = buttonTrueColor;
			bntSpin_Stop.image.color = buttonTrueColor;
			bntSpin_Auto.image.color = buttonTrueColor;

		} else {

			btnSpin.interactable = false;
			bntSpin_Stop.interactable = false;
			bntSpin_Auto.interactable = false;
			
			btnSpin.image.raycastTarget = false;
			bntSpin_Stop.image.raycastTarget = false;
			bntSpin_Auto.image.raycastTarget = false;

			btnSpin.image.color = buttonFalseColor;
			bntSpin_Stop.image.color = buttonFalseColor;
			bntSpin_Auto.image.color = buttonFalseColor;
		}
	}

	/// <summary>
	/// Toggles the info popup based on its current visibility. Opening disables the spin and bet
	/// controls before showing the first page; closing re-enables them.
	/// </summary>
	public override void OnBtn_InfoPopUp() {
		mgr.ctrl_sound.Play(SoundCtrlType.click);
		if (popup_ThemeInfo.gameObject.activeSelf == false) {
			popup_ThemeInfo.gameObject.SetActive(true);
			SetUnActivityButtons_for_InfoPopUp();
			popup_ThemeInfo.OnOpenFirstPage();
		} else {
			popup_ThemeInfo.gameObject.SetActive(false);
			SetActivityButtons_for_InfoPopUp();
		}
	}

	/// <summary>
	/// Each bet button plays the click sound before the base class changes the bet.
	/// </summary>
	public override void BetButtonMinus() {
		mgr.ctrl_sound.Play(SoundCtrlType.click);
		decreaseBetMoney();
	}

	public override void BetButtonPlus() {
		mgr.ctrl_sound.Play(SoundCtrlType.click);
		increaseBetMoney();
	}

	public override void BetButtonMax() {
		mgr.ctrl_sound.Play(SoundCtrlType.click);
		increaseMaxBetMoney();
	}

	/// <summary>
	/// Records the status, then lays out the buttons. Under auto-spin the auto button replaces the
	/// spin button: it is enabled for S01 and S03 and disabled for S02 and S04, and bet and info
	/// stay locked whatever the status. In manual play S01 and S02 show the spin button and S03 and
	/// S04 the stop button. Only S01 unlocks the bet and info buttons.
	/// </summary>
	public override void SetSpinButton(SpinButtonStatus _status) {
		_spinbtnStatus = _status;
		if( mgr.isAutoSpining ) {
			btnSpin.gameObject.SetActive(false);
			bntSpin_Auto.gameObject.SetActive(true);
			if(_status == SpinButtonStatus.S01_SPIN || _status == SpinButtonStatus.S03_STOP) {
				bntSpin_Auto.interactable = true;
				bntSpin_Auto.image.raycastTarget = true;
				bntSpin_Auto.image.color = buttonTrueColor;
			}else if(_status == SpinButtonStatus.S02_SPIN_DISABLE || _status == SpinButtonStatus.S04_STOP_DISABLE) {
				bntSpin_Auto.interactable = false;
				bntSpin_Auto.image.raycastTarget = false;
				bntSpin_Auto.image.color = buttonFalseColor;
			}
			SetUnActivityButtons_for_SpinStart();
		} else {
			// Coming out of auto-spin the auto button may still be visible, so the spin button is
			// restored first.
			if( btnSpin.gameObject.activeSelf == false ) {
				btnSpin.gameObject.SetActive(true);
				bntSpin_Auto.gameObject.SetActive(false);
			}
			if (_status == SpinButtonStatus.S01_SPIN) {
				btnSpin.gameObject.SetActive(true);
				bntSpin_Stop.gameObject.SetActive(false);
				btnSpin.interactable = true;
				btnSpin.image.raycastTarget = true;
			}else if (_status == SpinButtonStatus.S02_SPIN_DISABLE) {
				btnSpin.gameObject.SetActive(true);
				bntSpin_Stop.gameObject.SetActive(false);
				btnSpin.interactable = false;
				btnSpin.image.raycastTarget = false;
			}else if (_status == SpinButtonStatus.S03_STOP) {
				btnSpin.gameObject.SetActive(false);
				bntSpin_Stop.gameObject.SetActive(true);
				btnSpin.interactable = true;
				btnSpin.image.raycastTarget = true;
			}else if (_status == SpinButtonStatus.S04_STOP_DISABLE) {
				btnSpin.gameObject.SetActive(false);
				bntSpin_Stop.gameObject.SetActive(true);
				btnSpin.interactable = false;
				btnSpin.image.raycastTarget = false;
			}

			if( _status == SpinButtonStatus.S01_SPIN ) {
				SetActivityButtons_for_SpinStop();
			} else {
				SetUnActivityButtons_for_SpinStart();
			}
		}
	}

	/// <summary>
	/// Used for free-spin and WS rounds. The status resets to S01_SPIN and the spin button is
	/// enabled, but bet and info stay locked, unlike the manual S01 case.
	/// </summary>
	public override void SetSpinButton_NotNM() {
		_spinbtnStatus = SpinButtonStatus.S01_SPIN;
		btnSpin.interactable = true;
		btnSpin.image.raycastTarget = true;
		SetUnActivityButtons_for_SpinStart();
	}

	/// <summary>
	/// Acts only on a release that follows a recorded press, and clears that flag first, so one
	/// press yields at most one action. When the reels are idle, the release skips the current
	/// result step (coin count-up, no-win or pay-line display) or starts a spin from Ready; any
	/// other step does nothing.
	/// </summary>
	public override void OnBtnSpin_Up() {	// Pointer Up (btnClick)
		if( isBtnSpinDown ) {
			isBtnSpinDown = false;
			if( mgr.isSpining == false ) {
				if(mgr.actCommon.GetStep == StepActionType.Result_CoinUp) {
					// The stop button is disabled first, then the step jumps straight to the end
					// of the coin count-up.
					SetSpinButton (SpinButtonStatus.S04_STOP_DISABLE);
					mgr.actCommon.SetStep (StepActionType.Result_EndCoinUp);
					mgr.ctrl_sound.Play(SoundCtrlType.click);
				}else if(mgr.actCommon.GetStep == StepActionType.Result_NotWin) {
					mgr.actCommon.isWaitPassSpin = true;
					mgr.actCommon.SetStep (StepActionType.Result_NotWin_out);
					mgr.ctrl_sound.Play(SoundCtrlType.click);
				}else if(mgr.actCommon.GetStep == StepActionType.PayLine) {
					mgr.actCommon.isWaitPassSpin = true;
					mgr.actCommon.SetStep (StepActionType.PayLine_Out);
					mgr.ctrl_sound.Play(SoundCtrlType.click);
				}else if(mgr.actCommon.GetStep == StepActionType.Ready) {
					mgr.ctrl_sound.Play(SoundCtrlType.click);
					mgr.OnBtnSpin();
				}else {
				}
			} else if(mgr.isSpining){
				if(mgr.actCommon.bMinLimitSpinTime && mgr.actCommon.GetStep == StepActionType.Spin){
					mgr.actCommon.bMinLimitSpinTime = false;
					mgr.ctrl_sound.Play(SoundCtrlType.click);
				}else if(mgr.actCommon.GetStep == StepActionType.SpinReelEffection){
					mgr.actCommon.SetStep (StepActionType.SpinReelEffect_Stop);
					mgr.ctrl_sound.Play(SoundCtrlType.click);
				}
			}
		}
	}

}
