/*
 * Runs one slot machine's spin cycle: it resets the reel highlight state, parses each server spin
 * response, marks winning cells, switches the controls between the normal, "FS", "WS" and "WW"
 * modes, and runs a two-phase bonus game when the response's new status is "BN". Set_ResSpinData
 * fills data_spin, dict_spin and, for bonus spins, ext_bn, and the later step overrides read those
 * fields. OnStep_Init_Result_AllPayLines calls Init, then the veggie-picking phase, then the
 * chicken phase. Those coroutines share gamePhase, _tick and the skip flags with the public
 * handlers, which can end their waits early. Both phases only replay results the server already
 * decided: the pick order comes from step_one.game_result and the multiplier from
 * step_two.multiple.
 */
using DG.Tweening;
using NewInGame;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SlotActCommon_t22 : NewInGame.SlotActCommon
{
    /// <summary>
    /// One of the 20 veggie slots, built from a veggies_object row. RemoveVeggiesIndex matches
    /// entries by index, VeggiesOpen tests whether code is "C", and coin must parse as an int for
    /// FindAnimationIndex.
    /// </summary>
    public class VeggiesInfo
    {
        public int index;
        public string code;
        public string coin;
    }

    /// <summary>
    /// Bonus-spin shape of the response matrix, deserialized from dict_spin["matrix"] so that the
    /// extra ext block carries the mini-game data.
    /// </summary>
    public class Spin_Matrix_Ext_T22 : NewInGame.Spin_Matrix
    {
        public Spin_Matrix_Ext_Minigame_T22 ext;
    }

    public class Spin_Matrix_Ext_Minigame_T22
    {
        public Spin_Matrix_Ext_Minigame_Info_T22 minigame;
        /// <summary>
        /// The final bonus payout: it is the target of the count-up and is compared with the last
        /// bet to pick the result popup tier.
        /// </summary>
        public int coin;
    }

    public class Minigame_step_One_T22
    {
        public int score;
        /// <summary>
        /// Rows are read by position as [1-based slot number, code ("C" or "E"), coin, running
        /// total]; veggies_object rows are [index, code, coin], and Init needs at least 20 of them.
        /// </summary>
        public List<object>[] game_result;
        public List<object>[] veggies_object;
    }

    public class Minigame_step_Two_T22
    {
        /// <summary>
        /// Used as eggScore. It must be 1 to 5, because it becomes an animation track (multiple -
        /// 1) and an index removed from a five-element list.
        /// </summary>
        public int multiple;
    }

    public class Spin_Matrix_Ext_Minigame_Info_T22
    {
        public Minigame_step_One_T22 step_one;
        public Minigame_step_Two_T22 step_two;
        public int last_score;
    }



    public SlotSpineAni wildSpinPopUp;
    /// <summary>
    /// Slid to local Y -740 when phase one starts and back to 0 when phase two ends, together with
    /// the bonus background.
    /// </summary>
    public Transform pivot;
    /// <summary>
    /// Middle control point of the curve that carries picked veggies to the basket.
    /// </summary>
    public Transform pos1;
    public ShareCheck shareFB;
    /// <summary>
    /// Shows the running wild-spin total in place of the regular win label during "WS" mode; it is
    /// reset to "$0" and hidden when that mode ends.
    /// </summary>
    public Text szWildCoinTotal;

    [Header("* ----- Bouns Game One ----- *")]
    public SlotSpineAni bounsGameStartPopup;
    public SlotSpineAni bounsGameBg;
    public SlotSpineAni bounsGameTitle;
    /// <summary>
    /// This array and bounsGameReusltObject are indexed 0..19 by Init and the reveal loops, so each
    /// needs at least MAX_VEGGIES_COUNT entries.
    /// </summary>
    public SlotSpineAni[] bounsGameVeggiesObject;
    public SlotSpineAni[] bounsGameReusltObject;
    /// <summary>
    /// Basket target positions, indexed by pick order (selectNum), so they need one entry per
    /// possible "C" pick.
    /// </summary>
    public Transform[] veggiesPos;
    public GameObject basketObject;
    public Text totalVeggiesValueTxt;
    /// <summary>
    /// Pool of slot values not yet shown. Picks and reveals remove entries, so the end-of-phase
    /// reveal draws only values that have not appeared yet.
    /// </summary>
    private List<VeggiesInfo> bounsGameVeggiesInfo = new List<VeggiesInfo>();
    /// <summary>
    /// Idle seconds allowed before the picks are auto-played; each manual "C" pick restarts this
    /// window.
    /// </summary>
    public float veggiesOpenTime;
    /// <summary>
    /// Set by BounsGameSkip to cut a 3-second popup short; every wait clears it afterwards, so one
    /// tap skips only one popup.
    /// </summary>
    private bool bounsGamePopUpSkipflag;
    private readonly int MAX_VEGGIES_COUNT = 20;


    [Header("* ----- Bouns Game Two ----- *")]
    public SlotSpineAni[] chickenObject;
    public SlotSpineAni[] chickenResultObject;
    public SlotSpineAni gameResultPopUp;
    public Text gameResultValue;
    public Text gameResultTotalValue;

    /// <summary>
    /// Copied from step_two.multiple in ChickenEvent; used as an animation track (minus one) and as
    /// the middle factor of the result text.
    /// </summary>
    private int eggScore;

    private readonly int MAX_CHICKEN_COUNT = 5;

    /// <summary>
    /// Non-null only after a response whose new status is "BN"; every bonus step reads its data
    /// from here.
    /// </summary>
    private Spin_Matrix_Ext_T22 ext_bn;

    /// <summary>
    /// Maps a coin value to a result animation track by its position: 10→0, 50→1, 100→2, 200→3,
    /// 500→4. Track 5 is used separately for the "E" result.
    /// </summary>
    private readonly List<int> veggiesScoreIndex = new List<int>()
    {
        10,50,100,200,500
    };

    /// <summary>
    /// Start positions captured in Init, so the end-of-phase resets can put objects back after
    /// tweens and the basket flight have moved them.
    /// </summary>
    private Vector3[] veggiesPosInfo;
    private Vector3[] chickenPosInfo;

    /// <summary>
    /// Bonus state: ONE while picking, TWO after an "E" pick, TWO_END once a chicken is chosen, and
    /// END once the result popup closes. The click handlers check it to ignore input outside their
    /// phase.
    /// </summary>
    private WHILD_FRAM_BOUNS_PHASE gamePhase;

    private int totalVeggiesValue;

    private int totalCoin;
    /// <summary>
    /// Set when a chicken is chosen, which ends the 10-second choice wait; it is cleared at the end
    /// of phase two.
    /// </summary>
    private bool bounsGameSkipFlag;
    /// <summary>
    /// Deadline in SlotSetting tick units shared by the wait loops; OnClickVeggiesObejct pushes it
    /// out on manual picks.
    /// </summary>
    private long _tick;

    /// <summary>
    /// Count of "C" picks so far. It is also the game_result row used for the next pick and the
    /// basket slot it flies to.
    /// </summary>
    private int selectNum;
    /// <summary>
    /// True while picks are auto-played after a timeout, so those picks don't restart the idle
    /// deadline.
    /// </summary>
    private bool isAutoSelect;

    private Tweener tweenCoinUp;
    public float resultCoinTime;
    /// <summary>
    /// Animated by tweenCoinUp from 0 to totalCoin over resultCoinTime seconds; OnCoinUp_Update
    /// shows it.
    /// </summary>
    private long tempCoin;

    /// <summary>
    /// True while the result popup is open. ResultPopClose clears it, and the count-up then
    /// finishes on its next update.
    /// </summary>
    private bool isWildPopUp;

    public override IEnumerator InitActCommon()
    {
        SetStep(StepActionType.InitActCommon);
        ChangeButton(SpinButtonStatus.S04_STOP_DISABLE);

        WinPayTotal = 0;

        isImmediatelyStop = false;
        isWaitPassSpin = false;
        isFiveOfKind = false;
        isBigCoinWin = false;

        if (lblIncScore != null)
        {
            lblIncScore.text = string.Empty;
        }

        // The win label is zeroed only when a previous response exists and its next status isn't
        // "WS", so the label keeps its text going into a wild spin.
        if (mgr.ctrl.txtWinCoin != null && data_spin != null && !data_spin.status.next_status.Equals("WS"))
        {
            mgr.ctrl.txtWinCoin.text = "$0";
        }

        payLine.Clear();

        if (stDimmed != null)
            stDimmed.SetActive(false);

        // Allocated once as [rows, columns], then every cell is zeroed so marks from the previous
        // spin don't mix with those Set_ResSpinData adds.
        if (WinSymblos == null)
            WinSymblos = new int[mgr.reelSetSize.y, mgr.reelSetSize.x];

        for (int Y = 0; Y < mgr.reelSetSize.y; Y++)
        {
            for (int X = 0; X < mgr.reelSetSize.x; X++)
            {
                WinSymblos[Y, X] = 0;
            }
        }
        for (int i = 0; i < resultSymbols.Length; i++)
        {
            resultSymbols[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < payBox.Length; i++)
        {
            payBox[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < winBox.Length; i++)
        {
            winBox[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < payBox_bg.Length; i++)
        {
            payBox_bg[i].SetActive(false);
        }
        UnSelectSymbols_Highlight();
        UnSelectSymbols_Dimmed();
        Init_MiniGame();

        yield break;
    }

    /// <summary>
    /// Hides any active animation boxes, then switches the controls into the mode being entered;
    /// "WS" also waits for the wild intro popup before starting that mode's music.
    /// </summary>
    public override IEnumerator OnStep_ModeFirst(string _mode, int _spinCnt)
    {
        if (aniBox != null)
        {
            for (int i = 0; i < aniBox.Length; ++i)
            {
                if (aniBox[i].gameObject != null)
                {
                    if (aniBox[i].gameObject.activeSelf == true)
                    {
                        aniBox[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        if (_mode == "FS")
        {
            mgr.ctrl.SetBtn_ModeChange_NM_FS(_spinCnt);
        }
        else if (_mode == "WS")
        {
            mgr.ctrl.SetBtn_ModeChange_NM_WS(_spinCnt);

            yield return StartCoroutine(WildSpinStartPopUp());

            mgr.ctrl_sound.Play(SoundCtrlType.Temp_01_bgm);

        }
        else if (_mode == "WW")
        {
            mgr.ctrl.SetBtn_ModeChange_NM_WW(_spinCnt);
        }
    }

    public override IEnumerator OnStep_ModeLoop(string _mode, int _spinCnt)
    {
        if (_mode == "FS")
        {
            mgr.ctrl.SetBtn_ModeCount_FS(_spinCnt);
        }
        else if (_mode == "WS")
        {
            AniBoxOff();
            // A retrigger while already in wild spins (new and now status both "WS") replays the
            // intro popup before the counter updates.
            if (data_spin.status.new_status == "WS" && data_spin.status.now_status == "WS")
            {
                yield return StartCoroutine(WildSpinStartPopUp());
            }
            mgr.ctrl.SetBtn_ModeCount_WS(_spinCnt);
        }
        else if (_mode == "WW")
        {
            mgr.ctrl.SetBtn_ModeCount_WW(_spinCnt);
        }
    }

    /// <summary>
    /// Only leaving "WS" or "WW" shows the congratulation popup; leaving "FS" for normal play goes
    /// straight back to the spin button.
    /// </summary>
    public override IEnumerator OnStep_ModeEnd(string _now_mode, string _next_mode, int _next_count)
    {
        if (_next_mode == "NM")
        {
            if (_now_mode == "FS")
            {
                mgr.ctrl.SetSpinButton(SpinButtonStatus.S01_SPIN);
                mgr.ctrl.SetBtn_ModeEnd_FS_NM();
            }
            else if (_now_mode == "WS")
            {
                yield return StartCoroutine(ShowPopUp_Congratulation());
                mgr.ctrl.SetSpinButton(SpinButtonStatus.S01_SPIN);
                mgr.ctrl.SetBtn_ModeEnd_WS_NM();
                mgr.ctrl_sound.Play(SoundCtrlType.bgm_main);
                // Restores the regular win label and resets and hides the wild total that
                // WildSpinStartPopUp swapped in.
                mgr.ctrl.txtWinCoin.gameObject.SetActive(true);
                szWildCoinTotal.text = "$0";
                szWildCoinTotal.gameObject.SetActive(false);
            }
            else if (_now_mode == "WW")
            {
                yield return StartCoroutine(ShowPopUp_Congratulation());
                mgr.ctrl.SetSpinButton(SpinButtonStatus.S01_SPIN);
                mgr.ctrl.SetBtn_ModeEnd_WW_NM();
            }
        }
        else if (_next_mode == "FS")
        {
            // The spin button is re-enabled before the congratulation popup when entering free
            // spins, whatever mode is ending.
            mgr.ctrl.SetSpinButton(SpinButtonStatus.S01_SPIN);
            if (_now_mode == "WS")
            {
                yield return StartCoroutine(ShowPopUp_Congratulation());
                mgr.ctrl.SetBtn_ModeEnd_WS_FS(_next_count);
            }
            else if (_now_mode == "WW")
            {
                yield return StartCoroutine(ShowPopUp_Congratulation());
                mgr.ctrl.SetBtn_ModeEnd_WW_FS(_next_count);
            }
        }
    }

    // wildSpinPopUp
    private IEnumerator WildSpinStartPopUp()
    {
        // Swaps the regular win label for the wild total, then shows the popup for up to 3 seconds
        // or until BounsGameSkip sets the skip flag.
        mgr.ctrl.txtWinCoin.gameObject.SetActive(false);
        szWildCoinTotal.gameObject.SetActive(true);
        wildSpinPopUp.gameObject.SetActive(true);
        wildSpinPopUp.isPlaying = false;
        wildSpinPopUp.Play(0, false);
        mgr.ctrl_sound.Play(SoundCtrlType.wildspin_start);

        _tick = SlotSetting.GetAddTimeTick(3);
        while (bounsGamePopUpSkipflag == false && _tick > SlotSetting.GetNowTimeTick())
        {
            yield return null;
        }

        // Cleared so that the next popup wait doesn't end at once.
        bounsGamePopUpSkipflag = false;
        wildSpinPopUp.gameObject.SetActive(false);
    }

    public override void OnStep_Result_EndCoinUp()
    {
        // Writes the final WinPayTotal to both labels; during "WS" the wild label also gets the
        // accumulated GetCoins_Congratulation total.
        lblIncScore.text = mgr.GetStringFormat(WinPayTotal, "${0:###,##0}");

        if (mgr.ctrl.txtWinCoin != null)
        {
            mgr.ctrl.txtWinCoin.text = mgr.GetStringFormat(WinPayTotal, "${0:###,##0}");
        }
        if (data_spin.status.now_status.Equals("WS"))
        {
            szWildCoinTotal.text = mgr.GetStringFormat(GetCoins_Congratulation, "${0:###,##0}");
        }
        // The header coin comes from the response's resource_info, not from adding the win
        // locally.
        ZALDAREX.Casino.LobbySystemManager.instance.SetHeaderCoin(
            Get_ResSpinData<NewInGame.Spin_resource_info>("resource_info").coin, false);
        ZALDAREX.Casino.LobbySystemManager.instance.SetExpProgressbar(0.0f);
        SetBalance(0);
        SetStep(StepActionType.PopUp);
    }

    public override void Set_ResSpinData(object m)
    {
        try
        {
            // The same JSON text is parsed three times: into the common info, the typed spin data
            // and a raw dictionary that is used for the "matrix" lookup. Any parse failure is
            // logged and mgr.retryRequestSpin is called before any spin state is used.
            SlotSetting.isResultReceiveSpin = true;
            ZALDAREX.Casino.HttpResponseManager.instance.my_common =
                JsonConvert.DeserializeObject<ZALDAREX.Casino.P_Common_Info>(m.ToString());
            data_spin = JsonConvert.DeserializeObject<NewInGame.ResSpinDataInfo>(m.ToString());
            dict_spin = JsonConvert.DeserializeObject<Dictionary<string, object>>(m.ToString());
            mgr.freeSpinFlag = false;
        }
        catch (System.Exception err)
        {
            Debug.LogError(err.ToString());
            mgr.retryRequestSpin();
            return;
        }

        if (Get_ResSpinData("err_code") == "NONE")
        {
            try
            {
                // A matching spin_idx advances the local counter by one. A mismatch adopts the
                // server's value and retries; for example, local 7 and server 9 sets local to 9
                // and calls retryRequestSpin.
                if (long.Parse(Get_ResSpinData("spin_idx")) ==
                    ZALDAREX.Casino.HttpResponseManager.instance.res_select_slots.spin_idx)
                {
                    ZALDAREX.Casino.HttpResponseManager.instance.res_select_slots.spin_idx++;
                }
                else
                {
                    ZALDAREX.Casino.HttpResponseManager.instance.res_select_slots.spin_idx =
                        long.Parse(Get_ResSpinData("spin_idx"));
                    mgr.retryRequestSpin();
                    return;
                }
            }
            catch (System.Exception err)
            {
                Debug.LogError(err.ToString());
                mgr.retryRequestSpin();
                return;
            }

            if (data_spin.status.new_status.Equals("BN"))
            {
                // Bonus data is parsed only for "BN"; otherwise ext_bn is cleared, so
                // OnStep_Init_Result_AllPayLines finds nothing to replay.
                ext_bn = JsonConvert.DeserializeObject<Spin_Matrix_Ext_T22>(dict_spin["matrix"].ToString());
            }
            else
            {
                ext_bn = null;
            }

            // For each pay result with a payline, the first count reels are marked, and payline[j]
            // is the row on reel j. For example, count 3 with payline "1","0","2" marks [1,0],
            // [0,1] and [2,2].
            if (data_spin.pay_res.Count > 0)
            {
                for (int i = 0; i < data_spin.pay_res.Count; i++)
                {
                    if (data_spin.pay_res[i].payline.Count > 0)
                    {
                        for (int j = 0; j < data_spin.pay_res[i].count; ++j)
                        {
                            int x = j;
                            int y = int.Parse(data_spin.pay_res[i].payline[j]);

                            WinSymblos[y, x] = 1;
                        }
                    }
                }
            }
            SetCoins_Congratulation(data_spin.allget_money);

            payLine.SetPayLines(data_spin.pay_res, paycolor);

            // Any line of five sets isFiveOfKind; it stays false otherwise, as set in
            // InitActCommon.
            for (int i = 0; i < data_spin.pay_res.Count; ++i)
            {
                if (data_spin.pay_res[i].count == 5)
                {
                    isFiveOfKind = true;
                }
            }
            isBigCoinWin = IsBigCoinWin();
            nEffectionIdx = 0;
            // SetSpinData is started and not awaited, so Set_ResSpinData returns right away.
            StartCoroutine(SetSpinData());
        }
        else
        {
            // On an error code, every still-spinning reel is snapped and the step returns to Wait
            // without showing any result.
            for (int i = 0; i < mgr.reels.Length; i++)
            {
                if (mgr.reels[i].isSpin)
                {
                    mgr.reels[i].SnapTween();
                }
            }

            mgr.isSpining = false;
            SetStep(StepActionType.Wait);
        }
    }



    #region ModeFS ModeWS ModeWW
    public override bool Check_ModeFirst()
    {
        // True only when the new status names a mode other than empty, "NM" or "BN" and differs
        // from the current one. Now "NM" with new "WS" gives true; now "WS" with new "WS" gives
        // false, so mode entry runs once.
        if (data_spin.status.new_status != string.Empty && data_spin.status.new_status != "NM" && data_spin.status.new_status != "BN")
        {
            return (data_spin.status.new_status != data_spin.status.now_status);
        }

        return false;
    }
    #endregion

    public override IEnumerator OnStep_Init_Result_AllPayLines()
    {
        // Both bonus phases run in order, and only when the response was "BN" and its matrix
        // parsed.
        if (data_spin.status.new_status == "BN" && ext_bn != null)
        {
            Init();
            yield return StartCoroutine(BounsGamePhaseOne());
            yield return StartCoroutine(BounsGamePhaseTwo());
        }
        yield break;
    }

    private void Init()
    {
        // Resets all bonus totals and counters, captures the start positions, and resets each
        // result tint to opaque white, since VeggiesOpen dims unpicked reveals to half alpha.
        if(shareFB != null)
        {
            shareFB.Init();
        }
        totalCoin = 0;
        totalVeggiesValue = 0;
        totalVeggiesValueTxt.text = "0";
        tempCoin = 0;
        selectNum = 0;
        isAutoSelect = false;
        shareFB.gameObject.SetActive(false);
        veggiesPosInfo = new Vector3[MAX_VEGGIES_COUNT];
        chickenPosInfo = new Vector3[MAX_CHICKEN_COUNT];
        bounsGameVeggiesInfo.Clear();
        for (int i = 0;i< MAX_VEGGIES_COUNT; i++)
        {
            veggiesPosInfo[i] = bounsGameVeggiesObject[i].transform.position;
            bounsGameReusltObject[i]._SkeletonGraphic.color = Color.white;
        }
        for (int i = 0; i < MAX_CHICKEN_COUNT; i++)
        {
            chickenPosInfo[i] = chickenObject[i].transform.position;
        }
        // Rebuilds the pool from veggies_object; each row needs a numeric first field and at least
        // three fields.
        for (int i = 0; i < MAX_VEGGIES_COUNT; i++)
        {
            VeggiesInfo tempInfo = new VeggiesInfo();
            tempInfo.index = int.Parse(ext_bn.ext.minigame.step_one.veggies_object[i][0].ToString());
            tempInfo.code = ext_bn.ext.minigame.step_one.veggies_object[i][1].ToString();
            tempInfo.coin = ext_bn.ext.minigame.step_one.veggies_object[i][2].ToString();
            bounsGameVeggiesInfo.Add(tempInfo);
        }
    }

    private void AniBoxOff()
    {
        if (aniBox != null)
        {
            for (int i = 0; i < aniBox.Length; ++i)
            {
                aniBox[i].gameObject.SetActive(false);
            }
        }
    }

    public void BounsGameSkip()
    {
        // Shortens whichever 3-second popup wait is running; it has no effect on the veggie idle
        // timer or the chicken choice wait.
        bounsGamePopUpSkipflag = true;
    }

    private IEnumerator BounsGamePhaseOne()
    {
        // Timeline: the start popup appears after 2 s, sounds play at +0.5 s and +1.7 s, and the
        // popup closes at +3.0 s, 5 s after the phase begins.
        yield return new WaitForSeconds(2);
        gamePhase = WHILD_FRAM_BOUNS_PHASE.BOUNS_GAME_ONE;
        bounsGameStartPopup.gameObject.SetActive(true);
        bounsGameStartPopup.Play(0, false);
        bounsGameBg.Play(0, false);

        yield return new WaitForSeconds(0.5f);
        mgr.ctrl_sound.Play(SoundCtrlType.Temp_SFX_10);
        yield return new WaitForSeconds(1.2f);
        mgr.ctrl_sound.Play(SoundCtrlType.Temp_SFX_11);
        yield return new WaitForSeconds(1.3f);
        AniBoxOff();
        // Cleared here so that taps during the start popup don't also skip the title wait.
        bounsGamePopUpSkipflag = false;
        bounsGameStartPopup.gameObject.SetActive(false);
        mgr.ctrl_sound.Play(SoundCtrlType.Temp_SFX_12);


        // The background and pivot slide for 2 seconds, and the matching 2-second wait lets both
        // tweens finish before the title appears.
        bounsGameBg.transform.DOLocalMoveY(80,2).SetEase(Ease.Linear);
        pivot.transform.DOLocalMoveY(-740, 2).SetEase(Ease.Linear);

        yield return new WaitForSeconds(2);
        mgr.ctrl_sound.Stop(SoundCtrlType.wildwild_start);
        mgr.ctrl_sound.Play(SoundCtrlType.Temp_SFX_02);
        mgr.ctrl_sound.Play(SoundCtrlType.Temp_02_bgm);
        bounsGameTitle.gameObject.SetActive(true);
        bounsGameTitle.Play(0, false);
        _tick = SlotSetting.GetAddTimeTick(3);
        while (bounsGamePopUpSkipflag == false && _tick > SlotSetting.GetNowTimeTick())
        {
            yield return null;
        }
        mgr.ctrl_sound.Stop(SoundCtrlType.Temp_SFX_02);
        bounsGamePopUpSkipflag = false;
        bounsGameTitle.gameObject.SetActive(false);
        basketObject.SetActive(true);

        for (int i = 0; i < bounsGameVeggiesObject.Length; i++)
        {
            bounsGameVeggiesObject[i].gameObject.SetActive(true);
            bounsGameVeggiesObject[i].Play(0, false);
        }

        // The wait ends when an "E" pick changes gamePhase, or when veggiesOpenTime passes with no
        // manual "C" pick to push the deadline.
        _tick = SlotSetting.GetAddTimeTick(veggiesOpenTime);
        while (gamePhase == WHILD_FRAM_BOUNS_PHASE.BOUNS_GAME_ONE && _tick > SlotSetting.GetNowTimeTick())
        {
            yield return null;
        }
        if (gamePhase == WHILD_FRAM_BOUNS_PHASE.BOUNS_GAME_ONE)
        {
            // On timeout, every game_result row is fed in as a tap on its 1-based slot number
            // minus one. OnClickVeggiesObejct ignores taps on slots already open and stops taking
            // picks once an "E" row switches the phase.
            List<object>[] tempInfo = ext_bn.ext.minigame.step_one.game_result;
            isAutoSelect = true;
            for (int i = 0; i < tempInfo.Length; i++)
            {
                OnClickVeggiesObejct(int.Parse(tempInfo[i][0].ToString()) -1);
            }
        }
    }

    /// <summary>
    /// 닭 게임
    /// </summary>
    /// <returns></returns>
    private IEnumerator BounsGamePhaseTwo()
    {
        // The 3-second pause leaves the phase-one reveals on screen before BounsGameOneEnd clears
        // them.
        yield return new WaitForSeconds(3);
        BounsGameOneEnd();
        bounsGameBg.Play(1,false);
        bounsGameTitle.gameObject.SetActive(true);
        bounsGameTitle.Play(1, false);
        mgr.ctrl_sound.Play(SoundCtrlType.Temp_SFX_05);
        _tick = SlotSetting.GetAddTimeTick(3);
        while (bounsGamePopUpSkipflag == false && _tick > SlotSetting.GetNowTimeTick())
        {
            yield return null;
        }

        bounsGamePopUpSkipflag = false;
        bounsGameTitle.gameObject.SetActive(false);
        mgr.ctrl_sound.Stop(SoundCtrlType.Temp_SFX_05);
        for (int i = 0; i < chickenObject.Length; i++)
        {
            chickenObject[i].gameObject.SetActive(true);
            chickenObject[i].isPlaying = false;
            chickenObject[i].Play(0, true);
        }

        // Players get 10 seconds to choose; OnClickChickenObject sets bounsGameSkipFlag to end the
        // wait early.
        _tick = SlotSetting.GetAddTimeTick(10);
        while (bounsGameSkipFlag == false && _tick > SlotSetting.GetNowTimeTick())
        {
            yield return null;
        }

        if(gamePhase == WHILD_FRAM_BOUNS_PHASE.BOUNS_GAME_TWO)
        {
            // Random.Range with int bounds excludes the maximum, so this picks a chicken from 0 to
            // 4.
            OnClickChickenObject(UnityEngine.Random.Range(0,MAX_CHICKEN_COUNT));
        }

        // Held here until ResultPopClose sets END, either through a player action or the 5-second
        // auto-close in BounsGameTwoEnd.
        while(gamePhase != WHILD_FRAM_BOUNS_PHASE.BOUNS_GAME_END)
        {
            yield return null;
        }
        bounsGameBg.transform.DOLocalMoveY(820, 2).SetEase(Ease.Linear);
        pivot.transform.DOLocalMoveY(0, 2).SetEase(Ease.Linear);
        mgr.ctrl_sound.Stop(SoundCtrlType.bgm_main);
        mgr.ctrl_sound.Play(SoundCtrlType.Temp_SFX_09);

        yield return new WaitForSeconds(2);
        bounsGameSkipFlag = false;
    }

    public void OnClickChickenObject(int index)
    {
        // Only the first choice in phase TWO counts. Moving to TWO_END blocks later clicks and the
        // timeout pick.
        if(gamePhase == WHILD_FRAM_BOUNS_PHASE.BOUNS_GAME_TWO)
        {
            bounsGameSkipFlag = true;
            gamePhase = WHILD_FRAM_BOUNS_PHASE.BOUNS_GAME_TWO_END;
            StartCoroutine(ChickenEvent(index));
        }
    }

    private IEnumerator ChickenEvent(int index)
    {
        // Whichever chicken is chosen shows the server's multiplier. With multiple 3, eggScore is
        // 3 and result track 2 plays.
        chickenObject[index].PlayAdd(1, 2, true);
        mgr.ctrl_sound.Play(SoundCtrlType.Temp_SFX_06);
        yield return new WaitForSeconds(1.0f);
        chickenObject[index].transform.DOLocalMoveX(-700, 1.5f).SetEase(Ease.Linear);
        eggScore =ext_bn.ext.minigame.step_two.multiple;
        chickenResultObject[index].gameObject.SetActive(true);

        chickenResultObject[index].Play(eggScore - 1, false);
        yield return new WaitForSeconds(2.0f);
        // The other eggs open only after this egg has been shown for 2 seconds; the result popup
        // follows.
        BounsGameTwoEggOpen();

       yield return StartCoroutine(BounsGameTwoEnd());
    }

    private int FindAnimationIndex(string _coin)
    {
        // Returns the table position of the parsed coin, for example "200" → 3, or -1 when the
        // value isn't in the table.
        int coin = int.Parse(_coin);
        for(int i=0;i< veggiesScoreIndex.Count; i++)
        {
            if(veggiesScoreIndex[i] == coin)
            {
                return i;
            }
        }
        return -1;
    }

    public void OnClickVeggiesObejct(int index)
    {
        // A tap shows the next server row, game_result[selectNum], at whichever unopened slot was
        // tapped. The row's first field names the pool entry it used, and that entry is removed.
        if(gamePhase == WHILD_FRAM_BOUNS_PHASE.BOUNS_GAME_ONE && !bounsGameReusltObject[index].gameObject.activeSelf)
        {
            List<object> tempInfo = ext_bn.ext.minigame.step_one.game_result[selectNum];
            if(tempInfo[1].Equals("C"))
            {
                if(!isAutoSelect)
                {
                    // Manual "C" picks push the idle deadline out by veggiesOpenTime; auto-played
                    // picks leave it alone.
                    _tick = SlotSetting.GetAddTimeTick(veggiesOpenTime);
                }
                mgr.ctrl_sound.Play(SoundCtrlType.Temp_SFX_03);
                bounsGameReusltObject[index].gameObject.SetActive(true);
                bounsGameReusltObject[index].PlayAdd(6, FindAnimationIndex(tempInfo[2].ToString()), false);
                RemoveVeggiesIndex(int.Parse(tempInfo[0].ToString()));
                bounsGameVeggiesObject[index].Play(1,false);
                StartCoroutine(MoveVeggiesToBasket(index, selectNum));
                // Each later pick gets a lower sibling index than the one before (20, 19, …), so
                // in the UI hierarchy it draws beneath earlier picks.
                bounsGameVeggiesObject[index].transform.SetSiblingIndex(MAX_VEGGIES_COUNT - selectNum);
                // The running total is shown exactly as the row's fourth field gives it; it is not
                // summed here.
                totalVeggiesValueTxt.text =tempInfo[3].ToString();
                selectNum++;
            }
            else if(tempInfo[1].Equals("E"))
            {
                mgr.ctrl_sound.Play(SoundCtrlType.Temp_SFX_04);
                // An "E" row ends picking: phase two starts, the row's total becomes the final
                // veggie value, and all remaining slots are revealed.
                gamePhase = WHILD_FRAM_BOUNS_PHASE.BOUNS_GAME_TWO;
                totalVeggiesValue = int.Parse(tempInfo[3].ToString());
                bounsGameReusltObject[index].gameObject.SetActive(true);
                bounsGameReusltObject[index].PlayAdd(6, 5, true);
                bounsGameVeggiesObject[index].gameObject.SetActive(false);
                RemoveVeggiesIndex(int.Parse(tempInfo[0].ToString()));

                 BounsGameOneVeggiesOpen();
            }
        }
    }

    private void RemoveVeggiesIndex(int index)
    {
        // Removes only the first entry with a matching index; an index that isn't found leaves the
        // pool unchanged.
        for(int i=0;i<bounsGameVeggiesInfo.Count;i++)
        {
            if(bounsGameVeggiesInfo[i].index == index)
            {
                bounsGameVeggiesInfo.RemoveAt(i);
                break;
            }
        }
    }

    private void BounsGameOneVeggiesOpen()
    {
        // Each unopened slot draws a random remaining pool entry, which is then removed, so no
        // value is shown twice.
        for(int i=0;i< MAX_VEGGIES_COUNT; i++)
        {
            if(!bounsGameReusltObject[i].gameObject.activeSelf)
            {
                int tempRand = UnityEngine.Random.Range(0, bounsGameVeggiesInfo.Count);

                StartCoroutine(VeggiesOpen(i, bounsGameVeggiesInfo[tempRand]));
                RemoveVeggiesIndex(bounsGameVeggiesInfo[tempRand].index);
            }
        }
    }

    private IEnumerator VeggiesOpen(int index, VeggiesInfo info)
    {
        bounsGameReusltObject[index].gameObject.SetActive(true);
        bounsGameVeggiesObject[index].gameObject.SetActive(false);
        // Coin values missed by the player appear at half alpha, apart from picked ones; any other
        // code shows looping track 5, like the "E" pick.
        if (info.code.Equals("C"))
        {
            bounsGameReusltObject[index].PlayAdd(6, FindAnimationIndex(info.coin), false);
            bounsGameReusltObject[index]._SkeletonGraphic.color = new Color(1,1,1,0.5f);
        }
        else
        {
            bounsGameReusltObject[index].gameObject.SetActive(true);
            bounsGameReusltObject[index].PlayAdd(6, 5, true);
        }
        yield break;
    }

    private void BounsGameOneEnd()
    {
        for (int i=0;i< MAX_VEGGIES_COUNT; i++)
        {
            // Puts veggies back at the positions Init captured, undoing the basket flight before
            // the next bonus.
            bounsGameVeggiesObject[i].transform.position = veggiesPosInfo[i];
            bounsGameVeggiesObject[i].gameObject.SetActive(false);
            bounsGameReusltObject[i].gameObject.SetActive(false);
        }

        basketObject.SetActive(false);
    }

    private void BounsGameTwoEggOpen()
    {
        // Hands the four multipliers other than eggScore to the unopened chickens. For eggScore 3
        // the list becomes {1,2,4,5}, and each unopened chicken takes a random value, which is
        // then removed.
        List<int> tempRandomList = new List<int>() { 1,2,3,4,5} ;
        tempRandomList.RemoveAt(eggScore - 1);
        mgr.ctrl_sound.Play(SoundCtrlType.Temp_SFX_07);
        for (int i = 0; i < MAX_CHICKEN_COUNT; i++)
        {
            if (!chickenResultObject[i].gameObject.activeSelf)
            {
               int tempRand = UnityEngine.Random.Range(0, tempRandomList.Count);

                StartCoroutine(EggOpen(i,tempRandomList[tempRand] - 1));
                tempRandomList.RemoveAt(tempRand);
            }
        }
    }

    private IEnumerator EggOpen(int index, int randScore)
    {
        // Same open sequence as ChickenEvent, without its sound or the eggScore lookup.
        chickenObject[index].PlayAdd(1, 2, true);
        yield return new WaitForSeconds(1.0f);
        chickenObject[index].transform.DOLocalMoveX(-700, 1.5f).SetEase(Ease.Linear);
        chickenResultObject[index].gameObject.SetActive(true);
        chickenResultObject[index].Play(randScore, false);

    }

    private IEnumerator BounsGameTwoEnd()
    {
        yield return new WaitForSeconds(3.0f);
        mgr.ctrl_sound.Play(SoundCtrlType.Temp_SFX_08);
        for(int i=0;i< chickenResultObject.Length; i++)
        {
            chickenObject[i].transform.position = chickenPosInfo[i];
            chickenResultObject[i].gameObject.SetActive(false);
            chickenObject[i].gameObject.SetActive(false);
        }
        // Tier from the payout against the last bet: below 5× plays animation 0, below 15× plays
        // 1, otherwise 2. With a bet of 1,000: 4,999 → 0, 5,000 → 1, 15,000 → 2.
        long totalBat = Singleton<GlobalGameModel>.Instance.lastBetAmount;
        int betMoney = mgr.ctrl.nBet;

        totalCoin = ext_bn.ext.coin;
        isWildPopUp = true;
        gameResultPopUp.gameObject.SetActive(true);
        if(totalCoin < totalBat * 5)
        {
            gameResultPopUp.Play(0, false);
        }
        else if(totalCoin < totalBat * 15)
        {
            gameResultPopUp.Play(1, false);
        }
        else
        {
            gameResultPopUp.Play(2, false);
        } 
        // Shows the formula as veggie total × multiplier × bet, for example "350 X 3 X 100".
        gameResultValue.text = $"{totalVeggiesValue:n0} X {eggScore} X {betMoney:n0}";

        tweenCoinUp = DOTween.To(() => tempCoin,
               x => tempCoin = x, totalCoin, resultCoinTime)
                   .OnUpdate(OnCoinUp_Update)
                   .OnComplete(OnCoinUp_End);

        // After the count-up, the popup waits up to 5 more seconds for the player to close or
        // share, then closes itself.
        yield return new WaitForSeconds(resultCoinTime);
        long _tick = SlotSetting.GetAddTimeTick(5);
        while (isWildPopUp == true && _tick > SlotSetting.GetNowTimeTick())
        {
            yield return null;
        }

        if (isWildPopUp == true)
        {
            ResultPopClose();
        }
    }

    public void ResultPopClose()
    {
        // Setting END releases the wait loop in BounsGamePhaseTwo, which then slides the board
        // back.
        gamePhase = WHILD_FRAM_BOUNS_PHASE.BOUNS_GAME_END;
        isWildPopUp = false;
        gameResultValue.text = string.Empty;
        gameResultTotalValue.text = string.Empty;
        gameResultPopUp.gameObject.SetActive(false);
    }

    public void OnWildShare()
    {
        // Shares the payout held in totalCoin and then closes the popup as a normal close would.
        mgr.OnBtn_FacebookShare_WildPopup(totalCoin);
        ResultPopClose();
    }

    private void OnCoinUp_Update()
    {
        if (isWildPopUp)
        {
            gameResultTotalValue.text = string.Format("$ {0:###,##0}", tempCoin);

        }
        else
        {
            // Kill(true) completes the tween before killing it, so OnCoinUp_End still runs and
            // shows the final amount.
            tweenCoinUp.Kill(true);
        }
    }
    private void OnCoinUp_End()
    {
        // Writes the server's coin exactly instead of the last interpolated tempCoin, then reveals
        // the share button.
        gameResultTotalValue.text = string.Format("$ {0:###,##0}", ext_bn.ext.coin);
        shareFB.gameObject.SetActive(true);
    }

    IEnumerator MoveVeggiesToBasket(int index, int selectNum)
    {
        float time = 0;
       
        while (time < 1.0f)
        {
            // Each frame restarts the curve from the object's current position, so the start point
            // keeps moving. The path bends toward pos1 and closes in on veggiesPos[selectNum] as
            // time approaches 1 s.
            bounsGameVeggiesObject[index].transform.position = BezierCurve(time, bounsGameVeggiesObject[index].transform.position,
                                                              pos1.position, veggiesPos[selectNum].transform.position);

            time += Time.deltaTime;

            yield return null;
        }
    }

    // 2점 베지어 곡선
    Vector3 BezierCurve(float t, Vector3 p0, Vector3 p1)
    {
        // Linear interpolation: t=0.25 gives 75% of p0 plus 25% of p1.
        return (1 - t) * p0 + t * p1;
    }

    // 3점 베지어 곡선
    Vector3 BezierCurve(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        // Interpolates twice and then blends the two results; t=0.5 gives 0.25·p0 + 0.5·p1 +
        // 0.25·p2.
        Vector3 A = BezierCurve(t, p0, p1);
        Vector3 B = BezierCurve(t, p1, p2);
        return BezierCurve(t, A, B);
    }

    public override IEnumerator OnStep_ReelEffection()
    {
        // Applies the effect codes of step nEffectionIdx to each reel that is still spinning. The
        // loop length comes from that step's reel list, which indexes mgr.reels directly.
        if (nEffectionIdx < GetReelEffection_Count())
        {
            var _cnt = data_spin.reel_effect.effect_value[nEffectionIdx].reel.Count;

            for (int i = 0; i < _cnt; ++i)
            {
                if (mgr.reels[i].isSpin == false)
                    continue;
                ReelEffectionType _State = (ReelEffectionType)data_spin.reel_effect.effect_value[nEffectionIdx].reel[i];

                switch (_State)
                {
                    case ReelEffectionType.STOP:
                        StopReelEffections(i, nEffectionIdx);
                        StopReelEffections_SymbolAniBox(nEffectionIdx);
                        // Stopping reel 2 also stops effect 0, reel 3 stops effect 1, and reel 4
                        // stops effects 0 and 2.
                        if (i == 2)
                        {
                            StopReelEffections(0);
                        }
                        else if (i == 3)
                        {
                            StopReelEffections(1);
                        }
                        else if (i == 4)
                        {
                            StopReelEffections(0);
                            StopReelEffections(2);
                        }
                        if (mgr.reels[i].isSpin)
                        {
                            mgr.reels[i].SnapTween();
                            mgr.ctrl_sound.Play(SoundCtrlType.spin_snap);
                            yield return new WaitForSeconds(Sec(mgr._NextStopDelay));
                        }
                        break;
                    case ReelEffectionType.STOP_EFT:
                        // Snaps the reel, runs the special-symbol check, and pauses 1 second only
                        // when a highlight was set.
                        if (mgr.reels[i].isSpin)
                        {
                            mgr.reels[i].SnapTween();
                            mgr.ctrl_sound.Play(SoundCtrlType.spin_snap);
                            yield return StartCoroutine(CheckSpecailSymbol(i, nEffectionIdx));
                            if (SetReelEffection_Highlight(i, nEffectionIdx))
                            {
                                yield return StartCoroutine(WaitForDelayStep(1.0f, StepActionType.SpinReelEffection, false));
                            }
                        }
                        break;
                    case ReelEffectionType.SPIN_EFT:
                        // Keeps the reel spinning with an overlight and holds the step for 2
                        // seconds.
                        SetReelEffection_Overlight(i, nEffectionIdx);
                        yield return StartCoroutine(WaitForDelayStep(2.0f, StepActionType.SpinReelEffection, false));
                        break;
                    default:
                        break;
                }

            }
        }
    }

    /// <summary>
    /// Values follow the bonus flow in order: ONE, TWO, TWO_END, END.
    /// </summary>
    public enum WHILD_FRAM_BOUNS_PHASE
    {
        NONE = 0,
        BOUNS_GAME_ONE,
        BOUNS_GAME_TWO,
        BOUNS_GAME_TWO_END,
        BOUNS_GAME_END
    }
}
