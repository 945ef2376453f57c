/*
 * Drives one slot game's per-spin presentation on top of SlotActCommon: it resets win state before
 * each spin, marks winning cells from the last reel effect, stops reels by per-reel effect codes,
 * highlights pays and then runs the result popups. A bonus-spin mode, entered through mode "WS" in
 * OnStep_ModeFirst, adds a start popup that waits for a button press or a deadline. It also plays
 * per-reel Spine animations picked from the bonus_reel strings in the spin's "matrix" data, and
 * resets those animations when the mode ends. ext_WS is filled in SetSpinData and read later by
 * MultiplierOn and OnStep_AllPayLines, so those two rely on SetSpinData having run for the current
 * bonus spin.
 */
using firstPriority;
using ZALDAREX.Casino;
using NewInGame;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection; //BindingFlags
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public class SlotActCommon_t30 : SlotActCommon
{
    /// <summary>
    /// Target type for the "matrix" entry of the spin response; only its ext.bonus_reel list is
    /// read.
    /// </summary>
    public class BonusSpinMatrix {
        public BonusSpinData ext;
    }

    public class BonusSpinData {
        /// <summary>
        /// One string per reel position, matched against "W1", "W2", "W3", "W5" and "W8" to pick
        /// animation tracks; its count bounds the loops that index bonusSpinSp, so bonusSpinSp
        /// needs at least that many entries.
        /// </summary>
        public List<string> bonus_reel;
    }

    [Header("----- BonusSpin -----")]
    public SlotSpineAni bonusSpinStartPopUp;
    /// <summary>
    /// Indexed both by bonus_reel position and by payline outcome index 0 to 2 in
    /// OnStep_AllPayLines.
    /// </summary>
    public SlotSpineAni[] bonusSpinSp;
    public GameObject bonusSpinStartBtn;
    /// <summary>
    /// Cleared when the start popup opens and set by OnBonusSpinStart; BonusSpinStart polls it to
    /// end its wait early.
    /// </summary>
    bool isBonusSpinStart;
    /// <summary>
    /// Holds the parsed bonus data from the latest SetSpinData call in bonus mode; it keeps its old
    /// value on spins outside that mode.
    /// </summary>
    BonusSpinMatrix ext_WS;



    #region [ 전처리 초기화 함수 에니 플레이 제어 ]
    /// <summary>
    /// Resets per-spin win state and visuals before the reels turn; it does no waiting and ends on
    /// its first step.
    /// </summary>
    public override IEnumerator InitActCommon() {
        SetStep(StepActionType.InitActCommon);
        ChangeButton(SpinButtonStatus.S04_STOP_DISABLE);

        WinPayTotal = 0;

        isImmediatelyStop = false;
        isWaitPassSpin = false;
        isFiveOfKind = false;
        isBigCoinWin = false;


        if (lblIncScore != null) lblIncScore.text = string.Empty;
        // The win label is reset to "$0" only while the spin button object is active.
        if (mgr.ctrl.txtWinCoin != null && mgr.ctrl.btnSpin.gameObject.activeSelf) mgr.ctrl.txtWinCoin.text = "$0";

        payLine.Clear();
        if (stDimmed != null) stDimmed.SetActive(false);

        // Allocated once as [rows, columns] from reelSetSize; later spins reuse the array and zero
        // every cell below.
        if (WinSymblos == null) WinSymblos = new int[mgr.reelSetSize.y, mgr.reelSetSize.x];
        for (int y = 0; y < mgr.reelSetSize.y; y++) {
            for (int x = 0; x < mgr.reelSetSize.x; x++) {
                WinSymblos[y, x] = 0;
            }
        }

        // Result symbols are shown again because OnStep_AllPayLines hides the ones on winning
        // cells.
        for (int i = 0; i < resultSymbols.Length; i++) {
            resultSymbols[i].gameObject.SetActive(true);
        }

        for (int i = 0; i < payBox.Length; i++) {
            payBox[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < winBox.Length; i++) {
            winBox[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < payBox_bg.Length; i++) {
            payBox_bg[i].SetActive(false);
        }
        
        UnSelectSymbols_Highlight();
        UnSelectSymbols_Dimmed();
        Init_MiniGame();
        yield break;
    }

    /// <summary>
    /// In bonus mode this plays the per-reel intro animations first, then marks winning cells and
    /// hands over to the base class.
    /// </summary>
    public override IEnumerator SetSpinData()
    {
        if (NowCheck_BonusSpinMode())
        {
            ext_WS = Get_ResSpinData<BonusSpinMatrix>("matrix");
            // Each bonus reel starts its intro 0.5 s after the previous one, so three entries take
            // 1.5 s before cell marking begins; MultiplierOn runs alongside and does not hold this
            // loop.
            for (int _i = 0; _i < ext_WS.ext.bonus_reel.Count; ++_i)
            {
                bonusSpinSp[_i].PlayNone(0, false);
                StartCoroutine(MultiplierOn(_i));
                yield return new WaitForSeconds(0.5f);
            }
        }

        // Winning cells come from the last reel-effect entry, whose symbol list holds [row,
        // column] pairs; a pair {2, 4} sets WinSymblos[2, 4] to 1.
        int _nLastIdx = GetReelEffection_Count() - 1;
        for (int j = 0; j < data_spin.reel_effect.effect_value[_nLastIdx].symbol.Length; j++)
        {
            int _y = data_spin.reel_effect.effect_value[_nLastIdx].symbol[j][0];
            int _x = data_spin.reel_effect.effect_value[_nLastIdx].symbol[j][1];

            WinSymblos[_y, _x] = 1;
        }

        // The base step runs last, so WinSymblos is already marked when it executes.
        yield return base.SetSpinData();
    }

    /// <summary>
    /// Waits the length of track 0, which SetSpinData just started, then plays track 1 to 5
    /// according to the reel's string; a string matching none of the five leaves the intro as the
    /// last animation played.
    /// </summary>
    IEnumerator MultiplierOn(int i)
    {
        mgr.ctrl_sound.Play(SoundCtrlType.Temp_SFX_01);
        yield return new WaitForSeconds(bonusSpinSp[i].GetAnimationTime(0));
        if (ext_WS.ext.bonus_reel[i].Equals("W1"))
        {
            bonusSpinSp[i].PlayNone(1, false);
        }
        else if (ext_WS.ext.bonus_reel[i].Equals("W2"))
        {
            bonusSpinSp[i].PlayNone(2, false);
        }
        else if (ext_WS.ext.bonus_reel[i].Equals("W3"))
        {
            bonusSpinSp[i].PlayNone(3, false);
        }
        else if (ext_WS.ext.bonus_reel[i].Equals("W5"))
        {
            bonusSpinSp[i].PlayNone(4, false);
        }
        else if (ext_WS.ext.bonus_reel[i].Equals("W8"))
        {
            bonusSpinSp[i].PlayNone(5, false);
        }
    }

    /// <summary>
    /// In status "WS" the win label shows the GetCoins_Congratulation total rather than this spin's
    /// WinPayTotal; the step then moves on to PopUp.
    /// </summary>
    public override void OnStep_Result_EndCoinUp() {
        lblIncScore.text = mgr.GetStringFormat(WinPayTotal, "${0:###,##0}");
        if (mgr.ctrl.txtWinCoin != null) {
            if (data_spin.status.now_status.Equals("WS")) mgr.ctrl.txtWinCoin.text = mgr.GetStringFormat(GetCoins_Congratulation, "${0:###,##0}");
            else mgr.ctrl.txtWinCoin.text = mgr.GetStringFormat(WinPayTotal, "${0:###,##0}");
        }

        LobbySystemManager.instance.SetHeaderCoin(Get_ResSpinData<Spin_resource_info>("resource_info").coin);
        LobbySystemManager.instance.SetExpProgressbar(0f);
        SetBalance(0);
        SetStep(StepActionType.PopUp);
    }

    /// <summary>
    /// For "WS" the button and music change waits until BonusSpinStart has finished; "FS" and "WW"
    /// switch the buttons at once.
    /// </summary>
    public override IEnumerator OnStep_ModeFirst(string _mode, int _spinCnt) {
        if (aniBox != null) {
            for (int i = 0; i < aniBox.Length; i++) {
                // Hides every symbol animation box that is still active from the previous spin
                // before the mode's first spin.
                if (aniBox[i].gameObject != null && aniBox[i].gameObject.activeSelf) aniBox[i].gameObject.SetActive(false);
            }
        }

        if (_mode == "FS") {
            mgr.ctrl.SetBtn_ModeChange_NM_FS(_spinCnt);
        } else if (_mode == "WS") {
            yield return StartCoroutine(BonusSpinStart());
            mgr.ctrl.SetBtn_ModeChange_NM_WS(_spinCnt);
            mgr.ctrl_sound.Play(SoundCtrlType.wildspin_loop_bgm);
        } else if (_mode == "WW") {
            mgr.ctrl.SetBtn_ModeChange_NM_WW(_spinCnt);
        }

        yield break;
    }

    public override IEnumerator OnStep_ModeLoop(string _mode, int _spinCnt) {
        if (aniBox != null) {
            for (int i = 0; i < aniBox.Length; i++) {
                if (aniBox[i].gameObject != null && aniBox[i].gameObject.activeSelf) aniBox[i].gameObject.SetActive(false);
            }
        }

        yield return StartCoroutine(base.OnStep_ModeLoop(_mode, _spinCnt));
    }

    /// <summary>
    /// Leaving "WS" plays the congratulation popup, resets the bonus reel animations and restores
    /// the main music, in that order; leaving "WW" shows only the popup, and mode pairs not listed
    /// here do nothing.
    /// </summary>
    public override IEnumerator OnStep_ModeEnd(string _now_mode, string _next_mode, int _next_count) {
        if (_next_mode == "NM") {
            if (_now_mode == "FS") {
                mgr.ctrl.SetSpinButton(SpinButtonStatus.S01_SPIN);
                mgr.ctrl.SetBtn_ModeEnd_FS_NM();
            } else if (_now_mode == "WS") {
                mgr.ctrl_sound.Play(SoundCtrlType.Temp_01_bgm);

                yield return StartCoroutine(ShowPopUp_Congratulation());
                yield return StartCoroutine(BonusSpinEnd());
                
                mgr.ctrl.SetSpinButton(SpinButtonStatus.S01_SPIN);
                mgr.ctrl.SetBtn_ModeEnd_WS_NM();

                mgr.ctrl_sound.Play(SoundCtrlType.bgm_main);
            } else if (_now_mode == "WW") {
                yield return StartCoroutine(ShowPopUp_Congratulation());

                mgr.ctrl.SetSpinButton(SpinButtonStatus.S01_SPIN);
                mgr.ctrl.SetBtn_ModeEnd_WW_NM();
            }
        } else if (_next_mode == "FS") {
            // For a switch into "FS" the spin button is set before any popup runs.
            mgr.ctrl.SetSpinButton(SpinButtonStatus.S01_SPIN);
            if (_now_mode == "WS") {
                mgr.ctrl_sound.Play(SoundCtrlType.Temp_01_bgm);

                yield return StartCoroutine(ShowPopUp_Congratulation());
                yield return StartCoroutine(BonusSpinEnd());

                mgr.ctrl.SetBtn_ModeEnd_WS_FS(_next_count);

                mgr.ctrl_sound.Play(SoundCtrlType.bgm_main);
            } else if (_now_mode == "WW") {
                yield return StartCoroutine(ShowPopUp_Congratulation());

                mgr.ctrl.SetBtn_ModeEnd_WW_FS(_next_count);
            }
        }

        yield break;
    }

    /// <summary>
    /// Applies the jackpot value, plays every popup the server listed, then picks the next step and
    /// refreshes the header and win labels.
    /// </summary>
    public override IEnumerator OnStep_PopUp() {
        mgr.ctrl.Set_ResJackpot(dict_spin["jb_value"]);
        // A popup value that serializes as "[]" means there are no popups, and the whole block is
        // skipped.
        if (dict_spin["popup"].ToString() != "[]")
        {
            string _szBuff = dict_spin["popup"].ToString();
            // Every occurrence of the text null is turned into 0 before Newtonsoft parses the
            // popup JSON.
            _szBuff = _szBuff.Replace("null", "0");
            Spin_popup _popup = JsonConvert.DeserializeObject<Spin_popup>(_szBuff);
            if (_popup.isPopUp)
            {
                if (_popup.levelup != null)
                {
                    // The header coin text is read with commas removed so long.Parse can handle
                    // it; "1,250,000" becomes 1250000, and the level-up coin is added to that.
                    string _currCoin = LobbySystemManager.instance.myLabels.h_coin.text.Replace(",", string.Empty);

                    LobbySystemManager.instance.SetHeaderLevel(0);
                    LobbySystemManager.instance.PlayLevelUpAnim();
                    yield return new WaitForSeconds(1f);
                    LobbySystemManager.instance.SetHeaderDiamond(0L);
                    LobbySystemManager.instance.SetHeaderCoin(long.Parse(_currCoin) + _popup.levelup.coin);

                    if (_popup.levelup.on_event == 1)
                    {
                        LobbySystemManager.instance.On_AddInbox_EventAlarm();
                    }
                    mgr.ctrl.setArrBetMoney();
                }

                if (_popup.biglevelup != null)
                {
                    LobbySystemManager.instance.PlayLevelUpAnim(true, _popup.biglevelup.coin, _popup.biglevelup.diamond);
                    yield return new WaitForSeconds(0.5f);

                    // Waits one frame at a time until the GiftBox popup is no longer open.
                    while (LobbySystemManager.instance.IsThePopupOpened(PopUpType.GiftBox))
                        yield return null;

                    if (_popup.biglevelup.on_event == 1)
                    {
                        LobbySystemManager.instance.On_AddInbox_EventAlarm();
                    }
                }

                if (_popup.mission != null)
                {
                    LobbySystemManager.instance.DisaplyVegasWinCardSlot(mgr.Dev_m_Type);
                }

                if (_popup.good_score != null)
                {
                    // Each win grade gets its own popup duration: 5 s for "bigwin", 10 s for
                    // "hugewin" and 15 s for "megawin"; any other type shows nothing.
                    if (_popup.good_score.type == "bigwin")
                    {
                        yield return StartCoroutine(mgr.ctrl_pop.ShowPopUp(WinPopUpType.BigWin, _popup.good_score.coin, 5f));
                    }
                    else if (_popup.good_score.type == "hugewin")
                    {
                        yield return StartCoroutine(mgr.ctrl_pop.ShowPopUp(WinPopUpType.HuseWin, _popup.good_score.coin, 10f));
                    }
                    else if (_popup.good_score.type == "megawin")
                    {
                        yield return StartCoroutine(mgr.ctrl_pop.ShowPopUp(WinPopUpType.MegaWin, _popup.good_score.coin, 15f));
                    }
                }
                
                if(_popup.jb_res != null)
                {
                    yield return StartCoroutine(mgr.ctrl_pop.ShowJackpot(_popup.jb_res.type, _popup.jb_res.coin, 10f));
                }
            }
        }

        // A hand-played spin with pays goes to the PayLine step unless a bonus game comes next, in
        // which case it re-enables spin and waits; every other spin goes straight to Wait.
        if (CheckNowHandPlay() && data_spin.pay_res.Count > 0) {
            if (!CheckNextBonusGame()) {
                SetStep(StepActionType.PayLine);
            }
            else if (CheckNextBonusGame()) {
                ChangeButton(SpinButtonStatus.S01_SPIN);
                SetStep(StepActionType.Wait);
            }
        } else {
            ChangeButton(SpinButtonStatus.S04_STOP_DISABLE);
            // After a winning spin, the spin button stays disabled for a 0.2 s pause before it
            // comes back.
            if (this.WinPayTotal > 0)
                yield return new WaitForSeconds(0.2f);

            ChangeButton(SpinButtonStatus.S01_SPIN);

            SetStep(StepActionType.Wait);
        }

        LobbySystemManager.instance.SetHeaderCoin(0L);
        LobbySystemManager.instance.SetExpProgressbar(0f);
        SetBalance(0);
        // After a big coin win the labels are written again and held for 1 s, using the same "WS"
        // rule as OnStep_Result_EndCoinUp.
        if (isBigCoinWin && WinPayTotal > 0) {
            lblIncScore.text = mgr.GetStringFormat(WinPayTotal, "${0:###,##0}");
            if (data_spin.status.now_status.Equals("WS")) mgr.ctrl.txtWinCoin.text = mgr.GetStringFormat(GetCoins_Congratulation, "${0:###,##0}");
            else mgr.ctrl.txtWinCoin.text = mgr.GetStringFormat(WinPayTotal, "${0:###,##0}");
            yield return new WaitForSeconds(1f);
        }

        yield break;
    }

    /// <summary>
    /// Dims every cell, shows all paylines, adds up the rewards, highlights the marked cells and,
    /// in bonus mode, loops the win animation on reels whose line paid.
    /// </summary>
    public override IEnumerator OnStep_AllPayLines() {
        if (stDimmed != null) stDimmed.SetActive(true);

        if (sym_Dimmed != null && sym_Dimmed.Length > 0) {
            for (int y = 0; y < mgr.reelSetSize.y; y++) {
                for (int x = 0; x < mgr.reelSetSize.x; x++) {
                    // Cells are indexed column by column as x * rows + y; with 3 rows, cell y = 1,
                    // x = 2 maps to index 7.
                    int _idx = (x * mgr.reelSetSize.y + y);
                    SelectSymbol_Dimmed(data_spin.matrix.fin[y][x], _idx);
                }
            }
        }

        payLine.ShowPayLine_All();

        // WinPayTotal adds onto its current value; InitActCommon sets it back to 0 at the start of
        // each spin.
        for (int i = 0; i < data_spin.pay_res.Count; i++) {
            this.WinPayTotal += data_spin.pay_res[i].reward;
        }

        for (int i = 0; i < mgr.reelSetSize.y; i++) {
            for (int j = 0; j < mgr.reelSetSize.x; j++) {
                if (WinSymblos[i, j] == 1) {
                    int _idx = (j * mgr.reelSetSize.y + i);

                    // winBox is bounds-checked because it can be shorter than the grid;
                    // resultSymbols is indexed without that check.
                    if (_idx >= 0 && _idx < winBox.Length) {
                        winBox[_idx].SetActive(true);
                    }
                    resultSymbols[_idx].gameObject.SetActive(false);

                    SelectSymbol_Highlight(data_spin.matrix.fin[i][j], _idx);
                }
            }
        }

        if (NowCheck_BonusSpinMode())
        {
            // Three slots, one per possible value "0", "1" or "2" of element 4 of each payline;
            // the loop below indexes this array by bonus_reel position, so it expects at most
            // three bonus reels.
            bool[] outComeLine = new bool[3];
            for (int _i = 0; _i < data_spin.pay_res.Count; ++_i)
            {
                if (data_spin.pay_res[_i].payline[4].Equals("0"))
                    outComeLine[0] = true;
                else if (data_spin.pay_res[_i].payline[4].Equals("1"))
                    outComeLine[1] = true;
                else if (data_spin.pay_res[_i].payline[4].Equals("2"))
                    outComeLine[2] = true;
            }

            // A reel whose line paid loops tracks 6 to 10 by its string; with payline[4] == "1"
            // and bonus_reel[1] == "W3", bonusSpinSp[1] loops track 8.
            for (int _i = 0; _i < ext_WS.ext.bonus_reel.Count; ++_i)
            {
                if (outComeLine[_i])
                {
                    if (ext_WS.ext.bonus_reel[_i].Equals("W1"))
                    {
                        bonusSpinSp[_i].PlayNone(6, true);
                    }
                    else if (ext_WS.ext.bonus_reel[_i].Equals("W2"))
                    {
                        bonusSpinSp[_i].PlayNone(7, true);
                    }
                    else if (ext_WS.ext.bonus_reel[_i].Equals("W3"))
                    {
                        bonusSpinSp[_i].PlayNone(8, true);
                    }
                    else if (ext_WS.ext.bonus_reel[_i].Equals("W5"))
                    {
                        bonusSpinSp[_i].PlayNone(9, true);
                    }
                    else if (ext_WS.ext.bonus_reel[_i].Equals("W8"))
                    {
                        bonusSpinSp[_i].PlayNone(10, true);
                    }
                }
            }
        }

        // The five-of-a-kind popup is awaited before this step finishes.
        if (isFiveOfKind) {
            yield return StartCoroutine(mgr.ctrl_pop.ShowPopUp(WinPopUpType.FiveOfAKind));
        }

        yield break;
    }

    /// <summary>
    /// Handles reel-effect entry nEffectionIdx, reading one effect code per reel in order and
    /// skipping reels that have already stopped.
    /// </summary>
    public override IEnumerator OnStep_ReelEffection() {
        if (nEffectionIdx < GetReelEffection_Count()) {
            int _cnt = data_spin.reel_effect.effect_value[nEffectionIdx].reel.Count;
            for (int i = 0; i < _cnt; i++) {
                if (!mgr.reels[i].isSpin) continue;
                ReelEffectionType _State = (ReelEffectionType)data_spin.reel_effect.effect_value[nEffectionIdx].reel[i];

                switch (_State) {
                    // STOP clears the reel's effects, snaps it and, outside bonus mode, starts a
                    // random idle animation before waiting the stop delay and checking special
                    // symbols.
                    case ReelEffectionType.STOP: {
                            StopReelEffections(i, nEffectionIdx);
                            StopReelEffections_SymbolAniBox(nEffectionIdx);

                            if (mgr.reels[i].isSpin) {
                                mgr.reels[i].SnapTween();
                                mgr.ctrl_sound.Play(SoundCtrlType.spin_snap);

                                if ((!NowCheck_BonusSpinMode()))
                                {
                                    StartCoroutine(OnSP_Random_DonePlay());
                                }
                                yield return new WaitForSeconds(Sec(mgr._NextStopDelay));
                                yield return StartCoroutine(CheckSpecailSymbol(i, nEffectionIdx));
                            }
                        }
                        break;
                    // STOP_EFT snaps the reel, starts the random animation only after the stop
                    // delay, and adds a 1 s wait step when the highlight call reports a hit.
                    case ReelEffectionType.STOP_EFT: {
                            if (mgr.reels[i].isSpin) {
                                mgr.reels[i].SnapTween();
                                mgr.ctrl_sound.Play(SoundCtrlType.spin_snap);

                                yield return new WaitForSeconds(Sec(mgr._NextStopDelay));
                                if (!NowCheck_BonusSpinMode())
                                {
                                    StartCoroutine(OnSP_Random_DonePlay());
                                }
                                yield return StartCoroutine(CheckSpecailSymbol(i, nEffectionIdx));
                                if (this.SetReelEffection_Highlight(i, nEffectionIdx)) {
                                    yield return StartCoroutine(WaitForDelayStep(1f, StepActionType.SpinReelEffection));
                                }
                            }
                        }
                        break;
                    // SPIN_EFT leaves the reel spinning with the overlight effect and waits 2 s
                    // before moving to the next reel.
                    case ReelEffectionType.SPIN_EFT: {
                            SetReelEffection_Overlight(i, nEffectionIdx);
                            yield return StartCoroutine(WaitForDelayStep(2f, StepActionType.SpinReelEffection));
                        }
                        break;
                }
            }
        }

        yield break;
    }
    #endregion

    /// <summary>
    /// Shows the start popup, waits its animation length in real time, then shows the button and
    /// waits until the tick deadline from GetAddTimeTick(5) passes or OnBonusSpinStart sets the
    /// flag, whichever comes first.
    /// </summary>
    IEnumerator BonusSpinStart()
    {
        mgr.ctrl_sound.Play(SoundCtrlType.Temp_01_bgm);
        mgr.ctrl_sound.Play(SoundCtrlType.wildspin_start);
        // The flag is cleared before the popup opens, so a press from an earlier bonus round
        // cannot skip this one.
        isBonusSpinStart = false;
        lblIncScore.text = string.Empty;
        bonusSpinStartPopUp.gameObject.SetActive(true);
        bonusSpinStartBtn.gameObject.SetActive(false);
        bonusSpinStartPopUp.PlayAdd(0, 1, true);
        yield return new WaitForSecondsRealtime(bonusSpinStartPopUp.GetAnimationTime(0));
        bonusSpinStartBtn.gameObject.SetActive(true);
        long _Tick = NewInGame.SlotSetting.GetAddTimeTick(5);
        while (_Tick > DateTime.Now.Ticks && !isBonusSpinStart)
            yield return null;
        bonusSpinStartPopUp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays track 0 on every bonus reel and clears isPlaying, so OnSP_Random_DonePlay can pick
    /// those reels again.
    /// </summary>
    IEnumerator BonusSpinEnd()
    {
        for(int _i = 0; _i < bonusSpinSp.Length; ++_i)
        {
            bonusSpinSp[_i].Play(0, false);
            bonusSpinSp[_i].isPlaying = false;
        }
        yield break;
    }

    /// <summary>
    /// Ends BonusSpinStart's wait on its next frame check.
    /// </summary>
    public void OnBonusSpinStart()
    {
        isBonusSpinStart = true;
    }

    /// <summary>
    /// Picks one index from 0 to Length - 1, because the integer Range excludes its upper bound; if
    /// that entry is already playing, nothing happens, and otherwise isPlaying is cleared 0.93 s
    /// after track 0 starts.
    /// </summary>
    IEnumerator OnSP_Random_DonePlay()
    {
        int rnd = UnityEngine.Random.Range(0, bonusSpinSp.Length);
        if (!bonusSpinSp[rnd].isPlaying)
        {
            if (!bonusSpinSp[rnd].gameObject.activeSelf) bonusSpinSp[rnd].gameObject.SetActive(true);
            bonusSpinSp[rnd].PlayNone(0, false);
            yield return new WaitForSeconds(0.93f);
            bonusSpinSp[rnd].isPlaying = false;
        }
    }
}
