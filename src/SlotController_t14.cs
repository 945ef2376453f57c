/*
 * Controls the t14 spin buttons. One of four buttons is shown at a time: the normal btnSpin or the
 * WW, WS or FS button, and only the shown one's label carries the spin count. The SetBtn_ methods
 * cover mode entry, count updates and mode end. The ones that return to normal mode also pick the
 * Spin or Auto sprite from mgr.isAutoSpining. Interactability helpers lock the bet and info
 * buttons around popups and spins, and OnBtnSpin_Up maps a button release to the step the action
 * code is in.
 */
using UnityEngine;
using UnityEngine.UI;
using NewInGame;

public class SlotController_t14 : SlotController {

	#region Buttons
	/// <summary>
	/// Info and bet buttons are locked separately by the popup and spin helpers below.
	/// </summary>
	public Button bntInfo;
	public Button bntBet_M;
	public Button bntBet_P;

	/// <summary>
	/// Each mode button pairs with a count label; only the visible button's label is filled, and
	/// the rest are blanked.
	/// </summary>
	public Button bntSpin_WW;
	public Text szBtnCount_WW;

	public Button bntSpin_WS;
	public Text szBtnCount_WS;

	/// <summary>
	/// Spin 버튼 대신 출력되는 무료 스핀 버튼과 표시 자릿수.
	/// </summary>
	public Button bntSpin_FS;
	public Text szBtnCount_FS;
	#endregion

	/// <summary>
	/// Money is shown as "$ " plus SlotSetting.form_comma_KMB_decimal of the amount.
	/// </summary>
	public override string szFormat(long _money) {
		return "$ " + SlotSetting.form_comma_KMB_decimal(_money);
	}
	#region Button Setting
	/// <summary>
	/// Entering free spins hides btnSpin, WW and WS and shows FS with _cnt; for example, 8 shows
	/// "8" on the FS label.
	/// </summary>
	public override void SetBtn_ModeChange_NM_FS(int _cnt)
	{
		this.btnSpin.gameObject.SetActive(false);
		this.bntSpin_WW.gameObject.SetActive(false);
		this.bntSpin_WS.gameObject.SetActive(false);

		this.bntSpin_FS.gameObject.SetActive(true);

		this.szBtnCount.text = string.Empty;
		this.szBtnCount_WW.text = string.Empty;
		this.szBtnCount_WS.text = string.Empty;

		this.szBtnCount_FS.text = _cnt.ToString();
	}

	public override void SetBtn_ModeChange_NM_WW(int _cnt)
	{
		this.btnSpin.gameObject.SetActive(false);
		this.bntSpin_WW.gameObject.SetActive(true);
		this.bntSpin_WS.gameObject.SetActive(false);

		this.bntSpin_FS.gameObject.SetActive(false);

		this.szBtnCount.text = string.Empty;
		this.szBtnCount_WW.text = _cnt.ToString();
		this.szBtnCount_WS.text = string.Empty;

		this.szBtnCount_FS.text = string.Empty;
	}

	public override void SetBtn_ModeChange_NM_WS(int _cnt)
	{
		this.btnSpin.gameObject.SetActive(false);
		this.bntSpin_WW.gameObject.SetActive(false);
		this.bntSpin_WS.gameObject.SetActive(true);

		this.bntSpin_FS.gameObject.SetActive(false);

		this.szBtnCount.text = string.Empty;
		this.szBtnCount_WW.text = string.Empty;
		this.szBtnCount_WS.text = _cnt.ToString();

		this.szBtnCount_FS.text = string.Empty;
	}

	/// <summary>
	/// The ModeCount methods apply the same visibility as the matching ModeChange, so a count
	/// update also reapplies which button is shown.
	/// </summary>
	public override void SetBtn_ModeCount_FS(int _cnt)
	{
		this.btnSpin.gameObject.SetActive(false);

		this.bntSpin_WW.gameObject.SetActive(false);
		this.bntSpin_WS.gameObject.SetActive(false);
		this.bntSpin_FS.gameObject.SetActive(true);

		this.szBtnCount.text = string.Empty;
		this.szBtnCount_WW.text = string.Empty;
		this.szBtnCount_WS.text = string.Empty;

		this.szBtnCount_FS.text = _cnt.ToString();
	}

	public override void SetBtn_ModeCount_WW(int _cnt)
	{
		this.btnSpin.gameObject.SetActive(false);

		this.bntSpin_WW.gameObject.SetActive(true);
		this.bntSpin_WS.gameObject.SetActive(false);
		this.bntSpin_FS.gameObject.SetActive(false);

		this.szBtnCount.text = string.Empty;
		this.szBtnCount_WW.text = _cnt.ToString();
		this.szBtnCount_WS.text = string.Empty;

		this.szBtnCount_FS.text = string.Empty;
	}

	public override void SetBtn_ModeCount_WS(int _cnt)
	{
		this.btnSpin.gameObject.SetActive(false);

		this.bntSpin_WW.gameObject.SetActive(false);
		this.bntSpin_WS.gameObject.SetActive(true);
		this.bntSpin_FS.gameObject.SetActive(false);

		this.szBtnCount.text = string.Empty;
		this.szBtnCount_WW.text = string.Empty;
		this.szBtnCount_WS.text = _cnt.ToString();

		this.szBtnCount_FS.text = string.Empty;
	}

	/// <summary>
	/// Back to normal play after free spins: shows btnSpin with the Auto sprite when auto spinning
	/// is on and the Spin sprite otherwise, and blanks every count label.
	/// </summary>
	public override void SetBtn_ModeEnd_FS_NM()
	{
		// Spin or Auto
		if(mgr.isAutoSpining)
		{
			btnSpin.image.sprite = spinSprite_Auto;
		}
		else
		{
			btnSpin.image.sprite = spinSprite_Spin;
		}

		this.btnSpin.gameObject.SetActive(true);
		this.bntSpin_WW.gameObject.SetActive(false);
		this.bntSpin_WS.gameObject.SetActive(false);
		this.bntSpin_FS.gameObject.SetActive(false);

		this.szBtnCount.text = string.Empty;
		this.szBtnCount_WW.text = string.Empty;
		this.szBtnCount_WS.text = string.Empty;
		this.szBtnCount_FS.text = string.Empty;
	}

	public override void SetBtn_ModeEnd_WW_NM()
	{
		// Spin or Auto
		if(mgr.isAutoSpining)
		{
			btnSpin.image.sprite = spinSprite_Auto;
		}
		else
		{
			btnSpin.image.sprite = spinSprite_Spin;
		}

		this.btnSpin.gameObject.SetActive(true);
		this.bntSpin_WW.gameObject.SetActive(false);
		this.bntSpin_WS.gameObject.SetActive(false);
		this.bntSpin_FS.gameObject.SetActive(false);

		this.szBtnCount.text = string.Empty;
		this.szBtnCount_WW.text = string.Empty;
		this.szBtnCount_WS.text = string.Empty;
		this.szBtnCount_FS.text = string.Empty;
	}

	public override void SetBtn_ModeEnd_WS_NM()
	{
		// Spin or Auto
		if(mgr.isAutoSpining)
		{
			btnSpin.image.sprite = spinSprite_Auto;
		}
		else
		{
			btnSpin.image.sprite = spinSprite_Spin;
		}

		this.btnSpin.gameObject.SetActive(true);
		this.bntSpin_WW.gameObject.SetActive(false);
		this.bntSpin_WS.gameObject.SetActive(false);
		this.bntSpin_FS.gameObject.SetActive(false);

		this.szBtnCount.text = string.Empty;
		this.szBtnCount_WW.text = string.Empty;
		this.szBtnCount_WS.text = string.Empty;
		this.szBtnCount_FS.text = string.Empty;
	}

	/// <summary>
	/// Gives the same button state as the ModeEnd to NM methods.
	/// </summary>
	public override void SetBtn_ModeNormal()
	{
		// Spin or Auto
		if(mgr.isAutoSpining)
		{
			btnSpin.image.sprite = spinSprite_Auto;
		}
		else
		{
			btnSpin.image.sprite = spinSprite_Spin;
		}

		this.btnSpin.gameObject.SetActive(true);
		this.bntSpin_WW.gameObject.SetActive(false);
		this.bntSpin_WS.gameObject.SetActive(false);
		this.bntSpin_FS.gameObject.SetActive(false);

		this.szBtnCount.text = string.Empty;
		this.szBtnCount_WW.text = string.Empty;
		this.szBtnCount_WS.text = string.Empty;
		this.szBtnCount_FS.text = string.Empty;
	}

	/// <summary>
	/// WW and WS ending into free spins go straight to the FS button with _cnt; no sprite choice is
	/// needed because btnSpin stays hidden.
	/// </summary>
	public override void SetBtn_ModeEnd_WW_FS(int _cnt) {
		this.btnSpin.gameObject.SetActive(false);

		this.bntSpin_WW.gameObject.SetActive(false);
		this.bntSpin_WS.gameObject.SetActive(false);
		this.bntSpin_FS.gameObject.SetActive(true);

		this.szBtnCount.text = string.Empty;
		this.szBtnCount_WW.text = string.Empty;
		this.szBtnCount_WS.text = string.Empty;

		this.szBtnCount_FS.text = _cnt.ToString();
	}

	public override void SetBtn_ModeEnd_WS_FS(int _cnt) {
		this.btnSpin.gameObject.SetActive(false);

		this.bntSpin_WW.gameObject.SetActive(false);
		this.bntSpin_WS.gameObject.SetActive(false);
		this.bntSpin_FS.gameObject.SetActive(true);

		this.szBtnCount.text = string.Empty;
		this.szBtnCount_WW.text = string.Empty;
		this.szBtnCount_WS.text = string.Empty;

		this.szBtnCount_FS.text = _cnt.ToString();
	}

	/// <summary>
	/// Leaves bntInfo untouched while its popup is open and locks spin and bet changes.
	/// </summary>
	public override void SetUnActivityButtons_for_InfoPopUp()
	{
		// 스핀 멈춤 및 bet 조정 불가능
		this.btnSpin.interactable = false;
		this.bntBet_M.interactable = false;
		this.bntBet_P.interactable = false;
	}

	public override void SetActivityButtons_for_InfoPopUp()
	{
		this.btnSpin.interactable = true;
		this.bntBet_M.interactable = true;
		this.bntBet_P.interactable = true;
	}

	/// <summary>
	/// During a spin, bntInfo and the bet buttons are locked but btnSpin stays usable, since
	/// OnBtnSpin_Up uses releases mid-spin to cut reel effects short.
	/// </summary>
	public override void SetUnActivityButtons_for_SpinStart()
	{
		this.bntInfo.interactable = false;
		this.bntBet_M.interactable = false;
		this.bntBet_P.interactable = false;
	}

	public override void SetActivityButtons_for_SpinStop()
	{
		this.bntInfo.interactable = true;
		this.bntBet_M.interactable = true;
		this.bntBet_P.interactable = true;
	}
	#endregion
	
	/// <summary>
	/// Acts only on a release that follows a recorded press, clearing isBtnSpinDown so one press
	/// gives one action. When no spin runs, the current step decides what happens. Result_CoinUp
	/// skips to Result_EndCoinUp. Result_NotWin and PayLine move to their out steps with
	/// isWaitPassSpin set. Ready starts a spin, and any other step is ignored.
	/// </summary>
	public override void OnBtnSpin_Up()
	{
		if(this.isBtnSpinDown)
		{
			this.isBtnSpinDown = false;

			if(!mgr.isSpining)
			{
				if(mgr.actCommon.GetStep == StepActionType.Result_CoinUp) {
					// 코인 상승 실행중 상승 완료
					SetSpinButton(SpinButtonStatus.S04_STOP_DISABLE);
					mgr.actCommon.SetStep(StepActionType.Result_EndCoinUp);
					mgr.ctrl_sound.Play(SoundCtrlType.click);
				}
				else if(mgr.actCommon.GetStep == StepActionType.Result_NotWin) {
					// 돈 상승이 다 끝나고 출력 완료 상태!
					mgr.actCommon.isWaitPassSpin = true;
					mgr.actCommon.SetStep(StepActionType.Result_NotWin_out);
					mgr.ctrl_sound.Play(SoundCtrlType.click);
				}
				else if(mgr.actCommon.GetStep == StepActionType.PayLine) {
					// PayLine 빠져나가기!
					mgr.actCommon.isWaitPassSpin = true;
					mgr.actCommon.SetStep(StepActionType.PayLine_Out);
					mgr.ctrl_sound.Play(SoundCtrlType.click);
				}
				else if(mgr.actCommon.GetStep == StepActionType.Ready) {
					// Spin!
					mgr.OnBtnSpin();
					mgr.ctrl_sound.Play(SoundCtrlType.click);
				}
				else {
					// 이외 상태에서는 Down을 놓았느라 아무것도 하지 않는다.
				}
			}
			else if(mgr.isSpining)
			{
				// While spinning, a release during SpinReelEffection with bMinLimitSpinTime set
				// only clears that flag. A later release requests SpinReelEffect_Stop, so two taps
				// are needed when the flag is set.
				if(mgr.actCommon.bMinLimitSpinTime && mgr.actCommon.GetStep == StepActionType.SpinReelEffection)
				{
					mgr.actCommon.bMinLimitSpinTime = false;
					mgr.ctrl_sound.Play(SoundCtrlType.click);
				}
				else if(mgr.actCommon.GetStep == StepActionType.SpinReelEffection) {
					mgr.actCommon.SetStep(StepActionType.SpinReelEffect_Stop);
					mgr.ctrl_sound.Play(SoundCtrlType.click);
				}
			}
		}
	}
}
