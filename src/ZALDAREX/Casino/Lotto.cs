/*
 * Runs a lottery screen. On enable it fetches the lotto state from the server, then fills in the
 * jackpot amounts, ticket prices, jackpot badges and ticket count, and ticks a refill countdown
 * every second. A spin spends one ticket, sends a draw request and loops the machine's spin clip;
 * once the draw has loaded, the ball clip plays, and its end either opens the reward popup or
 * resets the machine. The reward popup is given ApplyReward to call back, which refreshes the
 * screen and plays a jackpot event for the first jackpot whose count has reached three. All game
 * state lives in the shared HttpResponseManager replies, which this class both reads and
 * overwrites.
 */
using DG.Tweening;
using Newtonsoft.Json;
using Spine.Unity;
using System;
using System.Collections;
using UnityEngine;

namespace ZALDAREX.Casino
{
    /// <summary>
    /// Holds no game state of its own: every count, price and result is read from
    /// HttpResponseManager, so a method shows whatever the last stored reply holds.
    /// </summary>
    public class Lotto : MonoBehaviour
    {
        /// <summary>
        /// Root of the visible screen; it stays hidden while the index request is pending and is
        /// hidden again on disable.
        /// </summary>
        public GameObject go_container;

        [Space(5.0f)]
        public LottoGameObjects myGameObjects;

        [Space(5.0f)]
        public LottoLabels myLabels;

        [Space(5.0f)]
        public LottoGame mini_game;

        private bool _isReadyToPlay;
        /// <summary>
        /// Keeps the purchase location that was active before this screen opened, so that OnDisable
        /// can put it back.
        /// </summary>
        private string lastBuyLoc = "L";

        /// <summary>
        /// Switches the global purchase location to this screen's value for as long as it is
        /// enabled, then loads the screen by coroutine name.
        /// </summary>
        private void OnEnable()
        {
            lastBuyLoc = SV.MY_INFO.buy_loc;
            SV.MY_INFO.buy_loc = "2";
            StartCoroutine("OpenLotto");
        }

        /// <summary>
        /// Undoes OnEnable: the purchase location is restored, and the 1-second SetTimer repeat and
        /// any pending load or jackpot coroutine are stopped. Without this, enabling the screen
        /// again would start a second timer repeat.
        /// </summary>
        private void OnDisable()
        {
            SV.MY_INFO.buy_loc = lastBuyLoc;
            ZALDAREXTools.SetActive(go_container, false);
            StopAllCoroutines();
            CancelInvoke();

            // The machine has no animation state until it has been initialized, so the handler is
            // removed only when a state exists.
            if (mini_game.spine_machine.state != null)
            {
                mini_game.spine_machine.state.Complete -= OnMachineSpineAnimComplete;
            }

        }

        /// <summary>
        /// Keeps the container hidden until the index reply is in, so no label ever shows stale
        /// values. The refill time is copied into TimerManager before SetInfo starts the countdown
        /// that reads it.
        /// </summary>
        private IEnumerator OpenLotto()
        {
            TapjoyAnalyticController.Instance.TrackEvent_LoadingFunnel(TapjoyAnalyticController.LoadingType.Lotto);
            ZALDAREXTools.SetActive(go_container, false);
            // Request with argument 0 only reads the current state; OnSpinClick sends 1 for a
            // draw.
            yield return Http_Bonus.IE_Req_Lotto_Index(0);
            MonoSingleton<TimerManager>.instance.LottoRefillTicketTime = MonoSingleton<HttpResponseManager>.instance.res_lotto_index.refill_time;
            SetInfo();
            _isReadyToPlay = true;
            // Machine idle and bg off leave the spin button enabled and ready.
            PlayMachineIdleAnim();
            SetActiveBG(false);
            ZALDAREXTools.SetActive(go_container, true);
            LobbySystemManager.instance.SetActiveLoadingEffect(false);
        }

        /// <summary>
        /// Every label comes from res_lotto_index, so this must run after an index reply has been
        /// stored.
        /// </summary>
        private void SetInfo()
        {
            SetReward();
            SetProductList();
            SetJackpotBadges();
            SetTicketCount();
            // The timer runs at once and then every second until OnDisable or the collect path
            // cancels it.
            InvokeRepeating("SetTimer", 0f, 1f);
        }

        /// <summary>
        /// Swaps the countdown and the collect button. For example, a refill time of 0 or below
        /// hides the timer and shows the collect button, which is what lets the player call
        /// OnFreeTicketCollectClick.
        /// </summary>
        private void SetTimer()
        {
            if (MonoSingleton<TimerManager>.instance.LottoRefillTicketTime > 0)
            {
                ZALDAREXTools.SetActive(myGameObjects.bt_collect, false);
                ZALDAREXTools.SetActive(myGameObjects.timer, true);
                myLabels.timer.text = MonoSingleton<TimerManager>.instance.GetTimeSpanLottoRefillTicketTime();
            }
            else
            {
                ZALDAREXTools.SetActive(myGameObjects.timer, false);
                ZALDAREXTools.SetActive(myGameObjects.bt_collect, true);
            }
        }

        /// <summary>
        /// Detects failure by reference: the stored reply object is saved before the request, and
        /// if the same object is still there afterwards, no new reply arrived.
        /// </summary>
        public IEnumerator OnFreeTicketCollectClick()
        {
            LobbySystemManager.instance.SetActiveLoadingEffect(true);
            P_Res_Lotto_Refill_Ticket last = MonoSingleton<HttpResponseManager>.instance.res_lotto_refill_ticket;
            yield return StartCoroutine(Http_Bonus.IE_Req_Lotto_Refill_Ticket());
            // An error reply stores no new reply: the tickets and the timer stay as they are.
            if (MonoSingleton<HttpResponseManager>.instance.res_lotto_refill_ticket == last)
            {
                LobbySystemManager.instance.SetActiveLoadingEffect(false);
                yield break;
            }
            // The refill reply carries the new ticket total, which replaces the index's count so
            // that later spins and labels use it.
            MonoSingleton<HttpResponseManager>.instance.res_lotto_index.ticket = MonoSingleton<HttpResponseManager>.instance.res_lotto_refill_ticket.ticket;
            SetTicketCount();
            MonoSingleton<TimerManager>.instance.LottoRefillTicketTime = MonoSingleton<HttpResponseManager>.instance.res_lotto_refill_ticket.refill_time;
            // The bonus lounge's lotto entry gets the same refill time, so both screens count down
            // from one value.
            MonoSingleton<HttpResponseManager>.instance.res_bonus_lounge.lotto = MonoSingleton<HttpResponseManager>.instance.res_lotto_refill_ticket.refill_time;
            // Cancelling first keeps only a single 1-second repeat running after the restart.
            CancelInvoke("SetTimer");
            InvokeRepeating("SetTimer", 0f, 1f);
            LobbySystemManager.instance.SetActiveLoadingEffect(false);
            TapjoyAnalyticController.Instance.TrackEvent_Lotto_EarnFreeTicket(MonoSingleton<HttpResponseManager>.instance.res_lotto_refill_ticket.ticket);
        }

        private void RefreshGame()
        {
            PlayMachineIdleAnim();
            PlayCharacterIdleAnim();
        }

        /// <summary>
        /// Spin clicks with no tickets left are ignored.
        /// </summary>
        public void OnSpinClick()
        {
            if (AvailableLeftTickets())
            {
                // The bg goes up first so the spin button is disabled and a second click cannot
                // start another spin while this one runs.
                SetActiveBG(true);
                PlaySpin();
                // The label shows one ticket fewer before the server answers. Example: 5 stored
                // tickets show 4 now, and the stored count itself is not changed here.
                SetTicketCount(MonoSingleton<HttpResponseManager>.instance.res_lotto_index.ticket - 1);
                // An error reply stores no draw, so the last draw's status is cleared first: the
                // spin then ends as a losing draw.
                MonoSingleton<HttpResponseManager>.instance.res_lotto_index.status = 0;
                // The request is not awaited. The looping spin clip polls
                // Http_Bonus.isLottoIndexLoaded on each completion and moves on to the ball clip
                // only once the reply is in.
                StartCoroutine(Http_Bonus.IE_Req_Lotto_Index(1));
            }
        }

        /// <summary>
        /// The bg and the spin button are toggled together: true covers the screen and disables the
        /// button's collider and its look, and false restores both.
        /// </summary>
        private void SetActiveBG(bool b)
        {
            ZALDAREXTools.SetActive(myGameObjects.bg, b);
            myGameObjects.bt_spin.GetComponent<BoxCollider>().enabled = !b;
            myGameObjects.bt_spin.GetComponent<UIButton>().state = b ? UIButtonColor.State.Disabled : UIButtonColor.State.Normal;
        }

        private void PlaySpin()
        {
            PlayMachineSpinAnim();
            PlayCharacterSpinAnim();
        }

        /// <summary>
        /// The -1 default means "show the stored count". A shown count can never be -1 here, since
        /// OnSpinClick passes ticket - 1 only when ticket is at least 1.
        /// </summary>
        private void SetTicketCount(int amount = -1)
        {
            if (amount == -1)
            {
                myLabels.tickectCount.text = MonoSingleton<HttpResponseManager>.instance.res_lotto_index.ticket.ToString("n0");
            }
            else
            {
                myLabels.tickectCount.text = amount.ToString("n0");
            }
        }

        /// <summary>
        /// Each jackpot label counts up over one second, starting from the number it already shows,
        /// which is parsed back from its text, to the reply's amount, with a "$ " prefix.
        /// </summary>
        private void SetReward()
        {
            long shownReward = ZALDAREXTools.ConverStringToLong(myLabels.reward1.text);
            StartCoroutine(LobbyHelper.IncreaseNumOverTime(1f, shownReward, MonoSingleton<HttpResponseManager>.instance.res_lotto_index.jp_1_reward, myLabels.reward1, null, "$ "));
            shownReward = ZALDAREXTools.ConverStringToLong(myLabels.reward2.text);
            StartCoroutine(LobbyHelper.IncreaseNumOverTime(1f, shownReward, MonoSingleton<HttpResponseManager>.instance.res_lotto_index.jp_2_reward, myLabels.reward2, null, "$ "));
            shownReward = ZALDAREXTools.ConverStringToLong(myLabels.reward3.text);
            StartCoroutine(LobbyHelper.IncreaseNumOverTime(1f, shownReward, MonoSingleton<HttpResponseManager>.instance.res_lotto_index.jp_3_reward, myLabels.reward3, null, "$ "));
        }

        /// <summary>
        /// Indexes the price and quantity label arrays by product position, so each array needs at
        /// least as many entries as product_list has.
        /// </summary>
        private void SetProductList()
        {
            for (int i = 0; i < MonoSingleton<HttpResponseManager>.instance.res_lotto_index.product_list.Count; i++)
            {
                myLabels.item_prices[i].text = "x " + MonoSingleton<HttpResponseManager>.instance.res_lotto_index.product_list[i].diamond.ToString("n0");
                myLabels.item_tickectsQuantity[i].text = MonoSingleton<HttpResponseManager>.instance.res_lotto_index.product_list[i].ticket.ToString("n0");
            }
        }

        /// <summary>
        /// Meant to run after the reward popup closes: it puts both spine characters back to idle
        /// and refreshes the header coin, header diamond and ticket labels.
        /// </summary>
        public void ApplyReward()
        {
            RefreshGame();
            // The argument 0 is passed as it stands to the header refresh.
            LobbySystemManager.instance.SetHeaderCoin(0);
            LobbySystemManager.instance.SetHeaderDiamond(0);
            SetTicketCount();

            // Started by name, so StopAllCoroutines in OnDisable also ends a jackpot event that is
            // still waiting.
            StartCoroutine("DisplayJackpotEvent");
        }

        /// <summary>
        /// Plays at most one jackpot event per call, checking jackpot 1, then 2, then 3. When one
        /// fires, the bg stays up until the jackpot clip completes, where
        /// OnJactpotSpineAnimComplete lowers it. With no full jackpot, the bg is lowered here.
        /// </summary>
        private IEnumerator DisplayJackpotEvent()
        {
            SetJackpotBadges();
            if (CheckJackpopCompelete(1))
            {
                yield return new WaitForSeconds(1.5f);
                // The full count is reset locally to 0 after the 1.5 s pause, so the badges empty
                // just as the jackpot clip starts.
                MonoSingleton<HttpResponseManager>.instance.res_lotto_index.jp_1 = 0;
                SetJackpot1Badges();
                PlayJackpotEventAnim(1);
            }
            else if (CheckJackpopCompelete(2))
            {
                yield return new WaitForSeconds(1.5f);
                MonoSingleton<HttpResponseManager>.instance.res_lotto_index.jp_2 = 0;
                SetJackpot2Badges();
                PlayJackpotEventAnim(2);
            }
            else if (CheckJackpopCompelete(3))
            {
                yield return new WaitForSeconds(1.5f);
                MonoSingleton<HttpResponseManager>.instance.res_lotto_index.jp_3 = 0;
                SetJackpot3Badges();
                PlayJackpotEventAnim(3);
            }
            else
            {
                SetActiveBG(false);
            }
        }

        /// <summary>
        /// The diamond check happens on the client first. Example of the failure path: a price of
        /// 100 with 30 diamonds opens the failed popup with "70", the price minus the diamonds
        /// held.
        /// </summary>
        public IEnumerator OnBuyTicketClick(int index)
        {
            if (MonoSingleton<HttpResponseManager>.instance.my_common.resource_info.diamond >= MonoSingleton<HttpResponseManager>.instance.res_lotto_index.product_list[index].diamond)
            {
                LobbySystemManager.instance.SetActiveLoadingEffect(true);
                // Same reference check as the free-ticket path: an unchanged reply object means
                // the purchase reply never arrived.
                P_Res_Buy_Lotto_Ticket last = MonoSingleton<HttpResponseManager>.instance.res_buy_lotto_ticket;
                yield return StartCoroutine(Http_Bonus.IE_Req_Buy_Lotto_Ticket(MonoSingleton<HttpResponseManager>.instance.res_lotto_index.product_list[index].product_name));
                // An error reply stores no new reply: nothing was bought, so nothing below is shown.
                if (MonoSingleton<HttpResponseManager>.instance.res_buy_lotto_ticket == last)
                {
                    LobbySystemManager.instance.SetActiveLoadingEffect(false);
                    yield break;
                }
                // The bought ticket total from the reply overwrites the index's count, and the
                // confirm popup shows the price in n0 format.
                LobbySystemManager.instance.SetHeaderDiamond(0L);
                MonoSingleton<HttpResponseManager>.instance.res_lotto_index.ticket = MonoSingleton<HttpResponseManager>.instance.res_buy_lotto_ticket.ticket;
                SetTicketCount();
                TapjoyAnalyticController.Instance.TrackEvent_Diamond(TapjoyAnalyticController.DiamondType.Lotto_Use, 1, MonoSingleton<HttpResponseManager>.instance.res_lotto_index.product_list[index].diamond);
                LobbySystemManager.instance.OpenPopup(PopUpType.PurchaseConfirm, false, "SetItem", MonoSingleton<HttpResponseManager>.instance.res_lotto_index.product_list[index].diamond.ToString("n0"));
                LobbySystemManager.instance.SetActiveLoadingEffect(false);
            }
            else
            {
                LobbySystemManager.instance.OpenPopup(PopUpType.PurchaseFailed, false, "SetContent", (MonoSingleton<HttpResponseManager>.instance.res_lotto_index.product_list[index].diamond - MonoSingleton<HttpResponseManager>.instance.my_common.resource_info.diamond).ToString());
            }
        }

        /// <summary>
        /// A jackpot counts as complete at a count of 3 or more; any index other than 1, 2 or 3
        /// returns false.
        /// </summary>
        private bool CheckJackpopCompelete(int index)
        {
            bool isCompelete = false;
            switch (index)
            {
                case 1:
                    isCompelete = MonoSingleton<HttpResponseManager>.instance.res_lotto_index.jp_1 >= 3 ? true : false;
                    break;

                case 2:
                    isCompelete = MonoSingleton<HttpResponseManager>.instance.res_lotto_index.jp_2 >= 3 ? true : false;
                    break;

                case 3:
                    isCompelete = MonoSingleton<HttpResponseManager>.instance.res_lotto_index.jp_3 >= 3 ? true : false;
                    break;

                default:
                    isCompelete = false;
                    break;
            }
            return isCompelete;
        }

        private void SetJackpotBadges()
        {
            SetJackpot1Badges();
            SetJackpot2Badges();
            SetJackpot3Badges();
        }

        /// <summary>
        /// Shows the first jp_1 badges and hides the rest. Example: with jp_1 = 2 and three badges,
        /// badges 0 and 1 are on and badge 2 is off. jp_2 and jp_3 below follow the same pattern.
        /// </summary>
        private void SetJackpot1Badges()
        {
            for (int i = 0; i < myGameObjects.j_badge1.Length; i++)
            {
                if (i < MonoSingleton<HttpResponseManager>.instance.res_lotto_index.jp_1)
                {
                    ZALDAREXTools.SetActive(myGameObjects.j_badge1[i], true);
                }
                else
                {
                    ZALDAREXTools.SetActive(myGameObjects.j_badge1[i], false);
                }
            }
        }

        private void SetJackpot2Badges()
        {
            for (int i = 0; i < myGameObjects.j_badge2.Length; i++)
            {
                if (i < MonoSingleton<HttpResponseManager>.instance.res_lotto_index.jp_2)
                {
                    ZALDAREXTools.SetActive(myGameObjects.j_badge2[i], true);
                }
                else
                {
                    ZALDAREXTools.SetActive(myGameObjects.j_badge2[i], false);
                }
            }
        }

        private void SetJackpot3Badges()
        {
            for (int i = 0; i < myGameObjects.j_badge3.Length; i++)
            {
                if (i < MonoSingleton<HttpResponseManager>.instance.res_lotto_index.jp_3)
                {
                    ZALDAREXTools.SetActive(myGameObjects.j_badge3[i], true);
                }
                else
                {
                    ZALDAREXTools.SetActive(myGameObjects.j_badge3[i], false);
                }
            }
        }

        /// <summary>
        /// True only for a stored count above zero; the optimistic label decrement in OnSpinClick
        /// does not change this value.
        /// </summary>
        private bool AvailableLeftTickets()
        {
            return MonoSingleton<HttpResponseManager>.instance.res_lotto_index.ticket > 0 ? true : false;
        }

        /// <summary>
        /// Drives the spin sequence. Each completion of the looping lotto_spin clip checks whether
        /// the draw reply has loaded; if it has, the ball and win clips start. Any clip whose name
        /// contains ball_ marks the end of the draw.
        /// </summary>
        private void OnMachineSpineAnimComplete(Spine.TrackEntry trackEntry)
        {
            if (string.Equals(trackEntry.Animation.Name, "lotto_spin"))
            {
                // Until the reply is loaded, nothing happens, and the spin clip simply loops and
                // fires again.
                if (Http_Bonus.isLottoIndexLoaded)
                {
                    PlayBallSpinAnim();
                    PlayCharacterWinAnim();
                }
            }
            else if (trackEntry.Animation.Name.Contains("ball_"))
            {
                DetermineResult();
            }
        }

        /// <summary>
        /// Runs when a jackpot clip ends. It picks the jackpot amount from the first ball result's
        /// type; only J3 sets is_btn. If the type is none of the three, the popup gets a default
        /// info object.
        /// </summary>
        private void OnJactpotSpineAnimComplete(Spine.TrackEntry trackEntry)
        {
            if (trackEntry.Animation.Name.Contains("jp_prizes"))
            {
                Lotto_JackpotPopup.JackpotPopupInfo jpInfo = new Lotto_JackpotPopup.JackpotPopupInfo();

                if (MonoSingleton<HttpResponseManager>.instance.res_lotto_index.ball_res[0].p_type == "J1")
                {
                    jpInfo.jp_reward = MonoSingleton<HttpResponseManager>.instance.res_lotto_index.jp_1_reward;
                    jpInfo.is_btn = false;
                }
                else if (MonoSingleton<HttpResponseManager>.instance.res_lotto_index.ball_res[0].p_type == "J2")
                {
                    jpInfo.jp_reward = MonoSingleton<HttpResponseManager>.instance.res_lotto_index.jp_2_reward;
                    jpInfo.is_btn = false;
                }
                else if (MonoSingleton<HttpResponseManager>.instance.res_lotto_index.ball_res[0].p_type == "J3")
                {
                    jpInfo.jp_reward = MonoSingleton<HttpResponseManager>.instance.res_lotto_index.jp_3_reward;
                    jpInfo.is_btn = true;
                }
                // The bg is lowered before the jackpot popup opens, which ends the jackpot path
                // started in DisplayJackpotEvent.
                SetActiveBG(false);
                string json = JsonConvert.SerializeObject(jpInfo);
                LobbySystemManager.instance.OpenPopup(PopUpType.Lotto_Jackpot, false, "SetRewardInfo", json);
            }
        }

        /// <summary>
        /// Relies on the status that OnSpinClick reset to 0: a reply that never stored a draw ends
        /// as a loss.
        /// </summary>
        private void DetermineResult()
        {
            if (MonoSingleton<HttpResponseManager>.instance.res_lotto_index.status == 0)
            {
                PlayFailEvent();
            }
            else
            {
                PlayWinEvent();
            }
        }

        /// <summary>
        /// The first ball result's p_type must name an ItemType member, because Enum.Parse throws
        /// on an unknown name. The popup is told to call ApplyReward on Lotto when it closes.
        /// </summary>
        private void PlayWinEvent()
        {
            RewardCollect.RewardPopupInfo rPopupInfo = new RewardCollect.RewardPopupInfo()
            {
                closeEventTarget = PopUpType.Lotto,
                methodNameInCommon = "ApplyReward",
                rewardType = (ItemType)Enum.Parse(typeof(ItemType), MonoSingleton<HttpResponseManager>.instance.res_lotto_index.ball_res[0].p_type),
                rewardItemQuantity = MonoSingleton<HttpResponseManager>.instance.res_lotto_index.ball_res[0].p_amount
            };
            string json = JsonConvert.SerializeObject(rPopupInfo);
            LobbySystemManager.instance.OpenPopup(PopUpType.RewardCollect, false, "SetRewardInfo", json);
        }

        private void PlayFailEvent()
        {
            PlayCharacterIdleAnim();
            // A losing draw readies the machine again: its idle clip, bg off the spin button, and
            // the stored ticket count on the label.
            PlayMachineIdleAnim();
            SetActiveBG(false);
            SetTicketCount();
        }

        /// <summary>
        /// Initialize(true) rebuilds the skeleton, so the new clip starts from a clean pose rather
        /// than blending from the previous one.
        /// </summary>
        private void PlayMachineIdleAnim()
        {
            mini_game.spine_machine.Initialize(true);
            mini_game.spine_machine.state.SetAnimation(0, "lotto_idle", true);
        }

        /// <summary>
        /// The spin clip loops, so Complete fires at the end of every loop; this is what lets
        /// OnMachineSpineAnimComplete poll for the draw reply.
        /// </summary>
        private void PlayMachineSpinAnim()
        {
            mini_game.spine_machine.Initialize(true);
            mini_game.spine_machine.state.SetAnimation(0, "lotto_spin", true);
            // Removing before adding keeps exactly one handler on the state when this is called
            // for each spin.
            mini_game.spine_machine.state.Complete -= OnMachineSpineAnimComplete;
            mini_game.spine_machine.state.Complete += OnMachineSpineAnimComplete;
            MonoSingleton<LobbySoundManager>.instance.playSfx(GameSetting.CLIP_LOTTO_MIX, false);
        }

        private void PlayBallSpinAnim()
        {
            mini_game.spine_machine.Initialize(true);
            // Picks one of the clips ball_0 to ball_5, since Random.Range with ints excludes the
            // upper bound. It plays once, and its completion triggers DetermineResult.
            mini_game.spine_machine.state.SetAnimation(0, "ball_" + UnityEngine.Random.Range(0, 6), false);
            mini_game.spine_machine.state.Complete -= OnMachineSpineAnimComplete;
            mini_game.spine_machine.state.Complete += OnMachineSpineAnimComplete;
            MonoSingleton<LobbySoundManager>.instance.playSfx(GameSetting.CLIP_LOTTO_OUT, false);
        }

        /// <summary>
        /// girl_win plays once and then queues a looping girl_idle.
        /// </summary>
        private void PlayCharacterWinAnim()
        {
            mini_game.spine_girl.Initialize(true);
            mini_game.spine_girl.state.SetAnimation(0, "girl_win", false);
            mini_game.spine_girl.state.AddAnimation(0, "girl_idle", true, 0f);

            // The character's completions pass through the same handler, but the clip names
            // girl_win and girl_idle match neither branch in it.
            mini_game.spine_girl.state.Complete -= OnMachineSpineAnimComplete;
            mini_game.spine_girl.state.Complete += OnMachineSpineAnimComplete;
        }

        private void PlayCharacterIdleAnim()
        {
            mini_game.spine_girl.Initialize(true);
            mini_game.spine_girl.state.SetAnimation(0, "girl_idle", true);
        }

        private void PlayCharacterSpinAnim()
        {
            mini_game.spine_girl.Initialize(true);
            mini_game.spine_girl.state.SetAnimation(0, "girl_spin", true);
        }

        /// <summary>
        /// Plays jp_prizes_1, _2 or _3 once; its completion opens the jackpot popup. The -= before
        /// += stops repeated jackpots from stacking handlers.
        /// </summary>
        private void PlayJackpotEventAnim(int index)
        {
            mini_game.spine_jackpotEvent.Initialize(true);
            mini_game.spine_jackpotEvent.state.SetAnimation(0, "jp_prizes_" + index, false);
            if (mini_game.spine_jackpotEvent.state != null)
            {
                mini_game.spine_jackpotEvent.state.Complete -= OnJactpotSpineAnimComplete;
            }
            mini_game.spine_jackpotEvent.state.Complete += OnJactpotSpineAnimComplete;
        }
    }

    /// <summary>
    /// Inspector-filled references to the screen's objects; the class has no logic.
    /// </summary>
    [System.Serializable]
    public class LottoGameObjects
    {
        public GameObject bg;
        public GameObject timer;
        public GameObject bt_collect;
        public GameObject bt_spin;
        /// <summary>
        /// Badge slots for each jackpot. Each array's length sets how many badges can light up,
        /// while the jackpot itself fires at a count of 3.
        /// </summary>
        public GameObject[] j_badge1;
        public GameObject[] j_badge2;
        public GameObject[] j_badge3;

        public LottoGameObjects()
        {
        }
    }
}
