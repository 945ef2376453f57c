/*
 * Drives the spin-area buttons for a slot whose spin status moves between normal play (NM), free
 * spins (FS) and the wild states WS, WW, W1, W2 and W3. Each SetBtn_* override shows exactly one
 * of the spin, auto-spin, WS, WW or FS buttons. It puts the remaining count on the shown mode's
 * label and blanks the others. SetSpinButton and the paired SetActivity/SetUnActivity methods lock
 * and unlock the info and bet buttons. Mode methods and SetSpinButton both read mgr.isAutoSpining
 * to choose between the manual and the auto-spin button.
 */
using UnityEngine;
using UnityEngine.UI;
using NewInGame;

public class SlotController_t13 : SlotController
{
    /// <summary>
    /// The info button and the three bet buttons are only switched between interactable and not by
    /// this class, never hidden.
    /// </summary>
    public Button bntInfo;
    public Button bntBet_M;
    public Button bntBet_P;
    public Button bntBet_Max;
    /// <summary>
    /// Shown instead of btnSpin whenever mgr.isAutoSpining is true.
    /// </summary>
    public Button bntSpin_Auto;
    /// <summary>
    /// Replaces btnSpin for S03_STOP and S04_STOP_DISABLE in manual play; none of the SetBtn_*
    /// methods touch it.
    /// </summary>
    public Button bntSpin_Stop;

    // wild
    public Button bntSpin_WS;
    public Text szBtnCount_WS;

    public Button bntSpin_WW;
    public Text szBtnCount_WW;

    public Button bntSpin_FS;
    public Text szBtnCount_FS;

    public override bool Check_WildMode()
    {
        // With no spin response there is no wild mode, and returning here keeps the status lookups
        // below from running on an empty dictionary.
        if (mgr.actCommon.dict_spin == null || mgr.actCommon.dict_spin.Count == 0)
            return false;

        // wild mode - wild mode 에서 wild mode값으로 유지되어 있을 경우 true로 return
        if (mgr.actCommon.Get_ResSpinData<SpinStatusInfo>("status").now_status == "WW"
            || mgr.actCommon.Get_ResSpinData<SpinStatusInfo>("status").now_status == "WS"
            || mgr.actCommon.Get_ResSpinData<SpinStatusInfo>("status").now_status == "W1"
            || mgr.actCommon.Get_ResSpinData<SpinStatusInfo>("status").now_status == "W2"
            || mgr.actCommon.Get_ResSpinData<SpinStatusInfo>("status").now_status == "W3")
        {
            // Staying in the same wild state counts as wild mode, for example now WS and next WS;
            // any other next status, such as WS moving to WW, also ends in true.
            if (mgr.actCommon.Get_ResSpinData<SpinStatusInfo>("status").now_status == mgr.actCommon.Get_ResSpinData<SpinStatusInfo>("status").next_status)
            {
                return true;
            }
            else if (mgr.actCommon.Get_ResSpinData<SpinStatusInfo>("status").next_status == "NM"
                    || mgr.actCommon.Get_ResSpinData<SpinStatusInfo>("status").next_status == "FS")
            {
                // Leaving wild for NM or FS still counts as wild until the step reaches ModeEnd:
                // now WW and next FS gives true before ModeEnd, and false at ModeEnd or later.
                if(mgr.actCommon.GetStep < StepActionType.ModeEnd)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }
        else
            return false;
    }

    // NM => FS
    public override void SetBtn_ModeChange_NM_FS(int _cnt)
    {
        // Both normal spin buttons are hidden, so the FS button is the only one of the five shown.
        btnSpin.gameObject.SetActive(false);
        bntSpin_Auto.gameObject.SetActive(false);
        bntSpin_WS.gameObject.SetActive(false);
        bntSpin_WW.gameObject.SetActive(false);
        bntSpin_FS.gameObject.SetActive(true);

        // All four labels are written on every call so a count left from an earlier mode never
        // stays on screen; _cnt is shown as is, so 10 appears as "10".
        szBtnCount.text = string.Empty;
        szBtnCount_WS.text = string.Empty;
        szBtnCount_WW.text = string.Empty;
        szBtnCount_FS.text = _cnt.ToString();
    }

    // NM => WS
    public override void SetBtn_ModeChange_NM_WS(int _cnt)
    {
        // Same layout as the FS case but with the WS button and label; the other mode methods
        // differ only in which button and label they pick.
        btnSpin.gameObject.SetActive(false);
        bntSpin_Auto.gameObject.SetActive(false);
        bntSpin_WS.gameObject.SetActive(true);
        bntSpin_WW.gameObject.SetActive(false);
        bntSpin_FS.gameObject.SetActive(false);

        szBtnCount.text = string.Empty;
        szBtnCount_WW.text = string.Empty;
        szBtnCount_WS.text = _cnt.ToString();
        szBtnCount_FS.text = string.Empty;
    }

    // NM => WW
    public override void SetBtn_ModeChange_NM_WW(int _cnt)
    {
        btnSpin.gameObject.SetActive(false);
        bntSpin_Auto.gameObject.SetActive(false);
        bntSpin_WS.gameObject.SetActive(false);
        bntSpin_WW.gameObject.SetActive(true);
        bntSpin_FS.gameObject.SetActive(false);

        szBtnCount.text = string.Empty;
        szBtnCount_WW.text = _cnt.ToString();
        szBtnCount_WS.text = string.Empty;
        szBtnCount_FS.text = string.Empty;
    }

    // FS count
    public override void SetBtn_ModeCount_FS(int _cnt)
    {
        // Repeats the full NM-to-FS layout rather than only updating the label, so the result is
        // the same whatever was shown before.
        btnSpin.gameObject.SetActive(false);
        bntSpin_Auto.gameObject.SetActive(false);
        bntSpin_WS.gameObject.SetActive(false);
        bntSpin_WW.gameObject.SetActive(false);
        bntSpin_FS.gameObject.SetActive(true);
        
        szBtnCount.text = string.Empty;
        szBtnCount_WW.text = string.Empty;
        szBtnCount_WS.text = string.Empty;
        szBtnCount_FS.text = _cnt.ToString();
    }

    // WS count
    public override void SetBtn_ModeCount_WS(int _cnt)
    {
        btnSpin.gameObject.SetActive(false);
        bntSpin_Auto.gameObject.SetActive(false);
        bntSpin_WS.gameObject.SetActive(true);
        bntSpin_WW.gameObject.SetActive(false);
        bntSpin_FS.gameObject.SetActive(false);

        szBtnCount.text = string.Empty;
        szBtnCount_WW.text = string.Empty;
        szBtnCount_WS.text = _cnt.ToString();
        szBtnCount_FS.text = string.Empty;
    }
    
    // WW count
    public override void SetBtn_ModeCount_WW(int _cnt)
    {
        btnSpin.gameObject.SetActive(false);
        bntSpin_Auto.gameObject.SetActive(false);
        bntSpin_WS.gameObject.SetActive(false);
        bntSpin_WW.gameObject.SetActive(true);
        bntSpin_FS.gameObject.SetActive(false);
        
        szBtnCount.text = string.Empty;
        szBtnCount_WW.text = _cnt.ToString();
        szBtnCount_WS.text = string.Empty;
        szBtnCount_FS.text = string.Empty;
    }

    // FS(last) => NM
    public override void SetBtn_ModeEnd_FS_NM()
    {
        // Back in normal play the spin control follows the auto-spin flag: auto-spin keeps the
        // auto button, otherwise the manual spin button returns.
        if (mgr.isAutoSpining)
        {
            btnSpin.gameObject.SetActive(false);
            bntSpin_Auto.gameObject.SetActive(true);
        }
        else
        {
            btnSpin.gameObject.SetActive(true);
            bntSpin_Auto.gameObject.SetActive(false);
        }

        bntSpin_WS.gameObject.SetActive(false);
        bntSpin_WW.gameObject.SetActive(false);
        bntSpin_FS.gameObject.SetActive(false);

        // Clears every count, including the general szBtnCount label.
        szBtnCount.text = string.Empty;
        szBtnCount_WW.text = string.Empty;
        szBtnCount_WS.text = string.Empty;
        szBtnCount_FS.text = string.Empty;
    }

    // WS (last) => NM
    public override void SetBtn_ModeEnd_WS_NM()
    {
        // Same result as the FS ending; SetBtn_ModeEnd_WW_NM and SetBtn_ModeNormal below produce
        // identical button states too.
        if (mgr.isAutoSpining)
        {
            btnSpin.gameObject.SetActive(false);
            bntSpin_Auto.gameObject.SetActive(true);
        }
        else
        {
            btnSpin.gameObject.SetActive(true);
            bntSpin_Auto.gameObject.SetActive(false);
        }

        bntSpin_WS.gameObject.SetActive(false);
        bntSpin_WW.gameObject.SetActive(false);
        bntSpin_FS.gameObject.SetActive(false);

        szBtnCount.text = string.Empty;
        szBtnCount_WW.text = string.Empty;
        szBtnCount_WS.text = string.Empty;
        szBtnCount_FS.text = string.Empty;
    }

    // WW (last) => NM
    public override void SetBtn_ModeEnd_WW_NM()
    {
        if (mgr.isAutoSpining)
        {
            btnSpin.gameObject.SetActive(false);
            bntSpin_Auto.gameObject.SetActive(true);
        }
        else
        {
            btnSpin.gameObject.SetActive(true);
            bntSpin_Auto.gameObject.SetActive(false);
        }

        bntSpin_WS.gameObject.SetActive(false);
        bntSpin_WW.gameObject.SetActive(false);
        bntSpin_FS.gameObject.SetActive(false);

        szBtnCount.text = string.Empty;
        szBtnCount_WW.text = string.Empty;
        szBtnCount_WS.text = string.Empty;
        szBtnCount_FS.text = string.Empty;
    }

    // 앞에 조건 다 없는 NM
    public override void SetBtn_ModeNormal()
    {
        if (mgr.isAutoSpining)
        {
            btnSpin.gameObject.SetActive(false);
            bntSpin_Auto.gameObject.SetActive(true);
        }
        else
        {
            btnSpin.gameObject.SetActive(true);
            bntSpin_Auto.gameObject.SetActive(false);
        }

        bntSpin_WS.gameObject.SetActive(false);
        bntSpin_WW.gameObject.SetActive(false);
        bntSpin_FS.gameObject.SetActive(false);

        szBtnCount.text = string.Empty;
        szBtnCount_WW.text = string.Empty;
        szBtnCount_WS.text = string.Empty;
        szBtnCount_FS.text = string.Empty;
    }

    // WS (last) => FS
    public override void SetBtn_ModeEnd_WS_FS(int _cnt)
    {
        // Ending a wild run straight into free spins goes directly to the FS layout without
        // showing the normal spin button in between; _cnt goes to the FS label.
        btnSpin.gameObject.SetActive(false);
        bntSpin_Auto.gameObject.SetActive(false);
        bntSpin_WS.gameObject.SetActive(false);
        bntSpin_WW.gameObject.SetActive(false);
        bntSpin_FS.gameObject.SetActive(true);

        szBtnCount.text = string.Empty;
        szBtnCount_WW.text = string.Empty;
        szBtnCount_WS.text = string.Empty;
        szBtnCount_FS.text = _cnt.ToString();
    }

    // WW (last) => FS
    public override void SetBtn_ModeEnd_WW_FS(int _cnt)
    {
        btnSpin.gameObject.SetActive(false);
        bntSpin_Auto.gameObject.SetActive(false);
        bntSpin_WS.gameObject.SetActive(false);
        bntSpin_WW.gameObject.SetActive(false);
        bntSpin_FS.gameObject.SetActive(true);

        szBtnCount.text = string.Empty;
        szBtnCount_WW.text = string.Empty;
        szBtnCount_WS.text = string.Empty;
        szBtnCount_FS.text = _cnt.ToString();
    }

    public override void SetUnActivityButtons_for_InfoPopUp()
    {
        // While the info popup is open, spin and all bet buttons stop taking presses; bntInfo
        // itself stays as it was.
        btnSpin.interactable = false;
        bntBet_M.interactable = false;
        bntBet_P.interactable = false;
        bntBet_Max.interactable = false;
    }

    public override void SetActivityButtons_for_InfoPopUp()
    {
        // Re-enables the same four buttons without checking whether a spin is still running.
        btnSpin.interactable = true;
        bntBet_M.interactable = true;
        bntBet_P.interactable = true;
        bntBet_Max.interactable = true;
    }

    public override void SetUnActivityButtons_for_SpinStart()
    {
        // During a spin the info and bet buttons are locked; btnSpin is left alone because
        // SetSpinButton manages it.
        bntInfo.interactable = false;
        bntBet_M.interactable = false;
        bntBet_P.interactable = false;
        bntBet_Max.interactable = false;
    }

    public override void SetActivityButtons_for_SpinStop()
    {
        // Re-enables only the four buttons locked by SetUnActivityButtons_for_SpinStart.
        bntInfo.interactable = true;
        bntBet_M.interactable = true;
        bntBet_P.interactable = true;
        bntBet_Max.interactable = true;
    }

    public override void SetSpinButton(SpinButtonStatus _status)
    {
        // The status is stored before any branching, so _spinbtnStatus holds the last request even
        // in auto-spin mode.
        _spinbtnStatus = _status;

        if (mgr.isAutoSpining)
        {
            // In auto-spin the auto button is forced visible and only its interactability and tint
            // change; the stop button is not driven here.
            btnSpin.gameObject.SetActive(false);
            bntSpin_Auto.gameObject.SetActive(true);

            if (_status == SpinButtonStatus.S01_SPIN ||
                _status == SpinButtonStatus.S03_STOP)
            {
                bntSpin_Auto.interactable = true;
                // Full opacity while pressable; the disabled statuses below halve alpha to 0.5 so
                // the auto button looks greyed out.
                bntSpin_Auto.image.color = new Color(1f, 1f, 1f, 1f);
            }
            else if (_status == SpinButtonStatus.S02_SPIN_DISABLE ||
                    _status == SpinButtonStatus.S04_STOP_DISABLE)
            {
                bntSpin_Auto.interactable = false;
                bntSpin_Auto.image.color = new Color(1f, 1f, 1f, 0.5f);
            }
            // Info and bet stay locked during auto-spin whatever the status.
            SetUnActivityButtons_for_SpinStart();
        }
        else
        {
            // Coming back from auto-spin restores btnSpin and hides the auto button; the stop
            // statuses below then hide btnSpin again.
            if (!btnSpin.gameObject.activeSelf)
            {
                btnSpin.gameObject.SetActive(true);
                bntSpin_Auto.gameObject.SetActive(false);
            }

            if (_status == SpinButtonStatus.S01_SPIN)
            {
                btnSpin.gameObject.SetActive(true);
                bntSpin_Stop.gameObject.SetActive(false);
                btnSpin.interactable = true;
            }
            else if (_status == SpinButtonStatus.S02_SPIN_DISABLE)
            {
                btnSpin.gameObject.SetActive(true);
                bntSpin_Stop.gameObject.SetActive(false);
                btnSpin.interactable = false;
            }
            else if (_status == SpinButtonStatus.S03_STOP)
            {
                btnSpin.gameObject.SetActive(false);
                bntSpin_Stop.gameObject.SetActive(true);
                btnSpin.interactable = true;
                bntSpin_Stop.interactable = true;
            }
            else if (_status == SpinButtonStatus.S04_STOP_DISABLE)
            {
                // Only the stop button is shown, and it takes no presses.
                btnSpin.gameObject.SetActive(false);
                bntSpin_Stop.gameObject.SetActive(true);
                btnSpin.interactable = false;
                bntSpin_Stop.interactable = false;
            }

            // Only S01_SPIN unlocks info and bet; S02 to S04 and any other status keep them
            // locked.
            if (_status == SpinButtonStatus.S01_SPIN)
            {
                SetActivityButtons_for_SpinStop();
            }
            else
            {
                SetUnActivityButtons_for_SpinStart();
            }
        }
    }
}
