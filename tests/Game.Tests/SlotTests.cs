/*
 * Tests slot themes against a simulated server. Open loads a theme scene for a fresh per-scene
 * user and waits until its SlotManager and popup view exist, Spin presses the spin button, Press
 * spins and waits out the round, and Shown reads one visible cell. Values put in Server.options
 * shape the server's replies (matrix, bonus status, count, errors), and Server.requests records
 * what the client sent. ThemeTests reuses these helpers and the two matrices through using static.
 * Idle treats Ready or PayLine as the end of a round.
 */
using System.Linq;
using NewInGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZALDAREX.Casino;

namespace Game.Tests
{
    public class SlotTests : GameTest
    {
        /// <summary>
        /// Three rows of five symbols; the top row opens with three M1, which the tests expect to
        /// pay $300 on the $100 starting bet.
        /// </summary>
        internal const string Win = "[[\"M1\",\"M1\",\"M1\",\"F5\",\"F6\"],[\"F5\",\"F6\",\"F7\",\"F8\",\"M2\"],[\"F6\",\"F7\",\"F8\",\"M2\",\"M3\"]]";

        /// <summary>
        /// No row starts with a repeated symbol; used when a reply must not pay.
        /// </summary>
        internal const string NoWin = "[[\"M1\",\"F5\",\"M2\",\"F6\",\"M3\"],[\"F5\",\"M1\",\"F6\",\"M2\",\"F7\"],[\"F6\",\"F7\",\"F8\",\"M2\",\"M3\"]]";

        /// <summary>
        /// Each scene gets its own user id, and that user is removed from the server first, so
        /// coins, spin index and bonus state start fresh. Requests are cleared so Spins counts from
        /// zero. The wait ends only once the popup controller's view exists, because several tests
        /// read popWin right after spinning. SpinMinSec is set to 0 so rounds do not wait for a
        /// minimum spin time.
        /// </summary>
        internal static SlotManager Open(string scene)
        {
            SV.MY_INFO.id = "slots" + scene;
            Server.users.Remove(SV.MY_INFO.id);
            Singleton<GlobalGameModel>.Instance.lastBetAmount = 0;
            Server.requests.Clear();
            SceneManager.LoadScene(scene);
            Facebook.Unity.FB.LogInWithReadPermissions();
            SlotManager m = null;
            Assert.True(Engine.RunUntil(() => (m = Object.FindObjectOfType<SlotManager>()) != null && m.ctrl_pop != null && m.ctrl_pop.view != null, 20f));
            m.SpinMinSec = 0;
            return m;
        }

        /// <summary>Presses the spin button (down, then up).</summary>
        internal static void Spin()
        {
            Host.Program.Call("SlotController.OnBtnSpin_Down");
            Host.Program.Call("SlotController.OnBtnSpin_Up");
        }

        /// <summary>
        /// Fails with "no spin" if the step does not leave Ready within 2 s, which separates a
        /// press that is ignored from a round that never ends.
        /// </summary>
        internal static void Press(SlotManager m)
        {
            Spin();
            Assert.True(Engine.RunUntil(() => m.actCommon.GetStep != StepActionType.Ready, 2f), "no spin");
            Idle(m);
        }

        /// <summary>
        /// Ready or PayLine count as idle, since a winning round rests in PayLine while its lines
        /// show. After the wait, another 0.2 s is run and idle is checked again, so a brief pass
        /// through Ready between steps is not taken for the end.
        /// </summary>
        internal static void Idle(SlotManager m)
        {
            System.Func<bool> idle = () => m.actCommon.GetStep == StepActionType.Ready || m.actCommon.GetStep == StepActionType.PayLine;
            Assert.True(Engine.RunUntil(idle, 60f), "spin did not end: " + m.actCommon.GetStep);
            Engine.RunFor(0.2f);
            Assert.True(idle());
        }

        /// <summary>
        /// Shown takes column x then row y, but GetSymbolIndex takes row first, hence the swapped
        /// order. With Win, Shown(m, 3, 1) is row 1, column 3: F8.
        /// </summary>
        internal static string Shown(SlotManager m, int x, int y)
        {
            return m.resultSymbols[m.GetSymbolIndex(y, x)].sprite.name;
        }

        /// <summary>
        /// Counts the recorded requests with msgid "50040". The tests use it as a spin count: two
        /// presses after Open give 2.
        /// </summary>
        internal static int Spins()
        {
            return Server.requests.Count(r => (string)r["msgid"] == "50040");
        }

        [Theory]
        [InlineData("t11", "$100", "$500", "$1,000")]
        [InlineData("t13", "$100", "$500", "$1,000")]
        [InlineData("t14", "$ 100", "$ 500", "$ 1,000")]
        public void SpinShowsTheResultAndTheButtonsWork(string scene, string low, string mid, string max)
        {
            SlotManager m = Open(scene);
            Server.options["matrix"] = Win;
            Press(m);
            // Cells read from the Win matrix: row 0 columns 0 to 3, row 1 column 3 and row 2
            // column 4 give M1 M1 M1 F5 F8 M3.
            Assert.Equal("M1 M1 M1 F5 F8 M3", string.Join(" ", Shown(m, 0, 0), Shown(m, 1, 0), Shown(m, 2, 0), Shown(m, 3, 0), Shown(m, 3, 1), Shown(m, 4, 2)));
            Assert.Equal("0-0-0", m.actCommon.payLine.txtLines.text);
            Assert.Equal("$300", m.ctrl.txtWinCoin.text);
            Host.Program.Call("SlotActCommon.SetReelEffection_Overlight", "2", "0");
            Assert.True(m.actCommon.reelOverlight[2].activeInHierarchy && !m.actCommon.reelHighlight[2].activeInHierarchy);
            Assert.Equal(Server.users[SV.MY_INFO.id].coin.ToString("n0"), LobbySystemManager.instance.myLabels.h_coin.text);
            // The second round resets nothing; it only adds the second counted spin.
            Press(m);
            Assert.Equal(2, Spins());
            // Bet steps: the starting bet, then plus gives the middle value, max the top and minus
            // returns to the middle. t14 formats with a space after the dollar sign.
            Assert.Equal(low, m.ctrl.txtTotalBet.text);
            Host.Program.Call("SlotController.BetButtonPlus");
            Assert.Equal(mid, m.ctrl.txtTotalBet.text);
            Host.Program.Call("SlotController.BetButtonMax");
            Assert.Equal(max, m.ctrl.txtTotalBet.text);
            Host.Program.Call("SlotController.BetButtonMinus");
            Assert.Equal(mid, m.ctrl.txtTotalBet.text);
            // The info popup toggles: the first call opens it and locks spin, the second closes it
            // and gives spin back.
            Host.Program.Call("SlotController.OnBtn_InfoPopUp");
            Assert.False(m.ctrl.btnSpin.interactable);
            Assert.True(m.ctrl.popup_ThemeInfo.gameObject.activeSelf);
            Host.Program.Call("SlotController.OnBtn_InfoPopUp");
            Assert.True(m.ctrl.btnSpin.interactable);
        }
    
        [Fact]
        public void FreeSpinsAndWildWildCountDownAndEnd()
        {
            SlotManager m = Open("t13");
            SlotController_t13 c = (SlotController_t13)m.ctrl;
            // With count 2, the first press enters free spins showing 2, the next shows 1, and the
            // third returns to the normal spin button.
            Server.options["status"] = "FS";
            Server.options["count"] = "2";
            Press(m);
            Assert.True(c.bntSpin_FS.gameObject.activeSelf && !c.btnSpin.gameObject.activeSelf);
            Assert.Equal("2", c.szBtnCount_FS.text);
            Press(m);
            Assert.Equal("1", c.szBtnCount_FS.text);
            Press(m);
            Assert.True(c.btnSpin.gameObject.activeSelf && !c.bntSpin_FS.gameObject.activeSelf);
            // t13 shares the wild modes only
            Host.Program.Call("SlotManager.OnBtn_FacebookShare_WildPopup", "300");
            Assert.Empty(FacebookManager.instance.lastPostId);
            Server.options["status"] = "WW";
            Server.options["count"] = "1";
            // A losing wild spin first, so the count still shows 1; the winning one that follows
            // ends the mode with $300.
            Server.options["matrix"] = NoWin;
            Press(m);
            Assert.Equal("1", c.szBtnCount_WW.text);
            Server.options["matrix"] = Win;
            Press(m);
            Assert.True(c.btnSpin.gameObject.activeSelf && !c.bntSpin_WW.gameObject.activeSelf);
            // CtrlPopup_t13 leaves its popups open
            Assert.Equal("Congratulation $300", m.ctrl_pop.view.popWin.text);
            Host.Program.Call("SlotManager.OnBtn_FacebookShare_WildPopup", "300");
            Assert.EndsWith("bonus_spin 300 coins at level 1 (slot 13)", Facebook.Unity.FB.StandIn.Shares[^1]);
        }

        [Fact]
        public void WildSpinCardPickSetsTheCountAndEnds()
        {
            SlotManager m = Open("t14");
            SlotActCommon_t14 a = (SlotActCommon_t14)m.actCommon;
            SlotController_t14 c = (SlotController_t14)m.ctrl;
            // With count 10, the card picked at index 2 must show 10 among the four values; the
            // others are filled around it.
            Server.options["status"] = "WS";
            Server.options["count"] = "10";
            Server.options["matrix"] = NoWin;
            Spin();
            Assert.True(Engine.RunUntil(() => a.AniCard[0].gameObject.activeSelf, 20f));
            Host.Program.Call("SlotActCommon_t14.OnBtn_WS_SelectCard", "2");
            Assert.True(Engine.RunUntil(() => a.stBtn_WsStart.activeSelf, 10f));
            Assert.Equal("5 15 10 20", string.Join(" ", a.szWsCount.Select(t => t.text)));
            // Choosing the card also swaps pool symbol 3 to its wild sprite.
            Assert.Equal("M2_W", m.symbolPool[3].sprite_normal.name);
            Host.Program.Call("SlotActCommon_t14.OnBtn_WS_Start");
            Idle(m);
            Assert.False(a.AniCard[0].gameObject.activeInHierarchy || a.szWsCount[0].gameObject.activeInHierarchy || a.stBtn_WsStart.activeInHierarchy);
            Assert.True(c.bntSpin_WS.gameObject.activeSelf);
            Assert.Equal("10", c.szBtnCount_WS.text);
        }

        [Fact]
        public void DiceBonusCountsToItsMoneyAndShares()
        {
            SlotManager m = Open("t14");
            SlotActCommon_t14 a = (SlotActCommon_t14)m.actCommon;
            Server.options["status"] = "BN";
            Server.options["matrix"] = NoWin;
            Spin();
            Assert.True(Engine.RunUntil(() => a.stStartButton.activeSelf, 20f));
            Host.Program.Call("SlotActCommon_t14.OnBtn_BN_StartGame");
            Engine.Step();
            Assert.False(a.stStartButton.activeInHierarchy);
            // The expected amount is read from the reply's extension data, so the test holds
            // whatever value the server drew.
            long money = a.Get_ResSpinData<Spin_matrix_ext_t14>("matrix").ext.BN.money;
            Assert.True(Engine.RunUntil(() => a.szPopupResult_BN_CoinCount.text == "$ " + money.ToString("#,##0"), 30f));
            Assert.StartsWith("TOTAL BET $ 100 X ", a.szPopupResult_BN_TotalBet.text);
            Host.Program.Call("SlotActCommon_t14.OnBtn_BN_Share");
            Idle(m);
            Assert.False(a.aniPopupResult_BN.gameObject.activeSelf || a.szPopupResult_BN_CoinCount.gameObject.activeInHierarchy);
            Assert.EndsWith("bonus_game " + money.ToString("n0") + " coins at level 1 (slot 14)", Facebook.Unity.FB.StandIn.Shares[^1]);
        }

        [Fact]
        public void SpinIndexMismatchIsRetriedWithTheServersIndex()
        {
            SlotManager m = Open("t11");
            // The server's spin index is moved ahead. The client's first request carries 1, is
            // refused, and is sent again with 7; the stored reply then holds 8.
            Server.users[SV.MY_INFO.id].spin_idx = 7;
            Press(m);
            Assert.Equal(new long[] { 1, 7 }, Server.requests.Where(r => (string)r["msgid"] == "50040").Select(r => (long)r["spin_idx"]));
            Assert.Equal(8, HttpResponseManager.instance.res_select_slots.spin_idx);
        }

        [Fact]
        public void AutoSpinSpinsUntilSwitchedOff()
        {
            SlotManager m = Open("t13");
            SlotController_t13 c = (SlotController_t13)m.ctrl;
            // switched on while a hand-played win shows its lines; its stop button takes no
            // press while the reels start, and does in the count-up
            Server.options["matrix"] = Win;
            Engine.Step();
            Spin();
            Engine.Step();
            Assert.True(c.bntSpin_Stop.gameObject.activeSelf && !c.bntSpin_Stop.interactable);
            Assert.True(Engine.RunUntil(() => m.actCommon.GetStep == StepActionType.Result_CoinUp, 10f));
            Assert.True(c.bntSpin_Stop.interactable);
            Idle(m);
            Assert.Equal(StepActionType.PayLine, m.actCommon.GetStep);
            Host.Program.Call("SlotController.OnBtn_AutoSpin");
            // Auto spin must start at least four spins on its own within 120 s.
            Assert.True(Engine.RunUntil(() => Spins() >= 4, 120f));
            Assert.True(c.bntSpin_Auto.gameObject.activeSelf && !c.btnSpin.gameObject.activeSelf);
            Assert.Equal("spinSprite_Auto", c.btnSpin.image.sprite?.name);
            Host.Program.Call("SlotController.OnBtn_AutoSpin");
            Idle(m);
            // After auto spin is switched off and the round ends, five more seconds must pass
            // without a new spin request.
            int n = Spins();
            Engine.RunFor(5f);
            Assert.Equal(n, Spins());
            Assert.Equal("spinSprite_Spin", c.btnSpin.image.sprite?.name);
        }

        [Fact]
        public void AnErrorReplyStopsTheReelsAndWaits()
        {
            SlotManager_t12 m = (SlotManager_t12)Open("t12");
            Server.options["status"] = "WS";
            Server.options["count"] = "2";
            // The first press starts two wheel spins; the second fails with the error code, and
            // the reels, main and sub, must all come to rest.
            Press(m);
            Server.options["spin_err"] = "9100";
            Press(m);
            Assert.All(m.reels.Concat(m.actCommon12.subReels), r => Assert.False(r.isSpin));
            Assert.False(m.isSpining);
            // the wheel spins' layout stays: their button alone, the bets locked
            SlotController_t12 c = m.ctrl12;
            Assert.Equal(new[] { false, false, true, false }, new[] { c.btnSpin, c.bntSpin_Stop, c.bntSpin_WS, c.bntBet_P }.Select(b => b.gameObject.activeSelf && b.interactable));
            // The mode survives the error: a third press works, and all three are counted because
            // each sent a request.
            Press(m);
            Assert.Equal(3, Spins());
            // a forced 9005: the alert, and the reels stop
            Server.options["err_code"] = "9005";
            // The alert must appear and the reels stop within 5 s; the alert is closed so it does
            // not stay over the scene.
            Spin();
            AlertMessageController alert = null;
            Assert.True(Engine.RunUntil(() => (alert = Object.FindObjectOfType<AlertMessageController>()) != null, 10f));
            Assert.Equal("Your session has ended.", alert.lbMessage.text);
            Assert.True(Engine.RunUntil(() => !m.isSpining, 5f));
            Assert.All(m.reels.Concat(m.actCommon12.subReels), r => Assert.False(r.isSpin));
            Host.Program.Call("AlertMessageController.OnClick_Close");
        }

        [Fact]
        public void Theme12SpinsMainAndSubReelsAndGivesTheButtonsBack()
        {
            SlotManager_t12 m = (SlotManager_t12)Open("t12");
            SlotController_t12 c = m.ctrl12;
            // Every main reel strip holds SP; the wait below needs the reply received, not only
            // the Spin step.
            Assert.All(m.reels, r => Assert.Contains("SP", r.strip));
            Server.options["matrix"] = "[[\"M2\",\"M2\",\"M2\",\"F5\",\"F6\"],[\"F5\",\"F6\",\"F7\",\"M3\",\"F5\"],[\"F6\",\"F7\",\"XX\",\"M3\",\"M2\"]]";
            // a long minimum spin time: the second press cuts it
            m.SpinMinSec = 600;
            Spin();
            Assert.True(Engine.RunUntil(() => m.actCommon.GetStep == StepActionType.Spin && WWW.InFlight == 0, 5f));
            // One more second keeps the step at Spin, because the 600 s minimum still holds the
            // reels.
            Engine.RunFor(1f);
            Assert.Equal(StepActionType.Spin, m.actCommon.GetStep);
            // spinning reels show the blurred pool symbols, reel 2 none of the R or SP ones
            Assert.All(m.resultSymbols, i => Assert.EndsWith("_blur", i.sprite.name));
            Assert.All(Enumerable.Range(0, 3), y => Assert.Matches("^[WMF].*_blur$", Shown(m, 2, y)));
            Assert.False(c.bntSpin_Stop.interactable || c.bntBet_M.interactable || c.bntInfo.interactable);
            // Alpha of the dimmed bet button, compared once the round ends to show it is
            // brightened again.
            float dimmed = c.bntBet_M.image.color.a;
            Press(m);
            // Reset after the cut round so later presses do not wait.
            m.SpinMinSec = 0;
            Assert.True(c.btnSpin.interactable && c.bntSpin_Stop.interactable && c.bntBet_M.interactable && c.bntInfo.interactable);
            Assert.True(dimmed < c.bntBet_M.image.color.a);
            Assert.Equal("M2 M3", Shown(m, 0, 0) + " " + Shown(m, 3, 1));
            // XX is in neither pool: a random symbol of the pool
            Assert.Contains(m.symbolPool, p => p.sprite_normal == m.resultSymbols[3 * 2 + 2].sprite);
            Server.options["status"] = "WS";
            Server.options["count"] = "1";
            Press(m);
            Assert.True(c.bntSpin_WS.gameObject.activeSelf);
            // Main symbols before the wild spin, to show that spin turns only the sub-reels.
            string main = string.Join(" ", m.resultSymbols.Select(i => i.sprite.name));
            Press(m);
            Assert.All(m.actCommon12.subReels, r => Assert.False(r.isSpin));
            Assert.All(m.actCommon12.subResultSymbols, i => Assert.StartsWith("R", i.sprite.name));
            Assert.Equal(main, string.Join(" ", m.resultSymbols.Select(i => i.sprite.name)));
            Assert.True(c.btnSpin.gameObject.activeSelf && !c.bntSpin_WS.gameObject.activeSelf);
            // Max bet on this theme reads $1,000.
            Host.Program.Call("SlotController.BetButtonMax");
            Assert.Equal("$1,000", c.txtTotalBet.text);
            Host.Program.Call("SlotController.OnBtn_InfoPopUp");
            Assert.False(c.btnSpin.interactable || c.bntBet_M.interactable);
            Host.Program.Call("SlotController.OnBtn_InfoPopUp");
            Assert.True(c.btnSpin.interactable && c.bntBet_M.interactable);
        }

        [Fact]
        public void Theme15SharesTheTotalAndClosesTheJackpot()
        {
            // The congratulation amount and the open jackpot popup are set by hand; sharing must
            // post and close both the popup and its background.
            SlotManager m = Open("t15");
            CtrlPopup_t15 p = (CtrlPopup_t15)m.ctrl_pop;
            m.actCommon.SetCoins_Congratulation(700);
            p.jackpotResultPopup[0].gameObject.SetActive(true);
            Host.Program.Call("CtrlPopup_t15.OnWildShare");
            Assert.NotEmpty(FacebookManager.instance.lastPostId);
            Assert.False(p.jackpotResultPopup[0].gameObject.activeSelf || p.bg.activeSelf);
            p.bg.SetActive(true);
            Host.Program.Call("CtrlPopup_t15.OnCloseWild");
            Assert.False(p.bg.activeSelf);
        }

        [Theory]
        [InlineData("t24")]
        [InlineData("t27")]
        public void PopupsStayAsTheyAreWhenClosed(string scene)
        {
            SlotManager m = Open(scene);
            // BigWin for 5000; two seconds later the popup and its text are unchanged.
            Host.Program.Call("SlotPopupController.ShowPopUp", "BigWin", "5000", "1");
            Engine.RunFor(2f);
            Assert.True(m.ctrl_pop.view.popWin.gameObject.activeSelf);
            Assert.Equal("BigWin $5,000", m.ctrl_pop.view.popWin.text);
        }

    }
}
