/*
 * Checks theme-specific features: t22 wild spins and the two-step bonus, reel effects on t22 and
 * t30, the t23 spin sound, the t26 grouped reel layout, and t30 popups and bonus reels. It reuses
 * the SlotTests helpers through using static: Open for a fresh user and scene, Spin and Press to
 * play, Idle to wait out a round, and Win and NoWin for the matrix. Each test sets Server.options
 * before the spin whose reply should carry them, then waits for the bonus screens and steps
 * through them with Host.Program.Call.
 */
using System.Linq;
using NewInGame;
using UnityEngine;
using Xunit;
using ZALDAREX.Casino;
using static Game.Tests.SlotTests;

namespace Game.Tests
{
    public class ThemeTests : GameTest
    {
        /// <summary>
        /// Name of the animation playing on track 0 of the Spine graphic; throws if that track is
        /// empty.
        /// </summary>
        static string Anim(SlotSpineAni a)
        {
            return a._SkeletonGraphic.AnimationState.GetCurrent(0).Animation.Name;
        }

        /// <summary>Starts two t22 wild spins, past their popup.</summary>
        static void WildSpins(SlotManager m)
        {
            Server.options["status"] = "WS";
            Server.options["count"] = "2";
            Server.options["matrix"] = NoWin;
            Spin();
            // A losing spin that starts the mode, so entering wild spins adds no win.
            Assert.True(Engine.RunUntil(() => ((SlotActCommon_t22)m.actCommon).wildSpinPopUp.gameObject.activeSelf, 20f));
            Host.Program.Call("SlotActCommon_t22.BounsGameSkip");
            Idle(m);
        }

        [Fact]
        public void T22SpinsAndItsWildSpinsKeepTheirTotal()
        {
            SlotManager m = Open("t22");
            SlotActCommon_t22 a = (SlotActCommon_t22)m.actCommon;
            SlotController_t22 c = (SlotController_t22)m.ctrl;
            Server.options["matrix"] = Win;
            Press(m);
            Assert.Equal("M1 M1 M1 0-0-0 $300 $300", string.Join(" ", Shown(m, 0, 0), Shown(m, 1, 0), Shown(m, 2, 0), a.payLine.txtLines.text, a.lblIncScore.text, c.txtWinCoin.text));
            WildSpins(m);
            // In wild spins, the wild-spin button and the spin text replace the normal button and
            // the win text.
            Assert.True(c.bntSpin_WS.gameObject.activeSelf && !c.btnSpin.gameObject.activeSelf && c.spinTextObject.activeSelf && !c.winTextObject.activeSelf);
            Assert.Equal("2", c.szBtnCount_WS.text);
            Assert.True(a.szWildCoinTotal.gameObject.activeSelf && !c.txtWinCoin.gameObject.activeSelf);
            Server.options["matrix"] = Win;
            Press(m);
            // The first winning wild spin lowers the count to 1 and adds $300 to the wild total.
            Assert.Equal("1 $300", c.szBtnCount_WS.text + " " + a.szWildCoinTotal.text);
            // The options still hold Win and WS, and the second spin ends the mode, bringing back
            // the normal button and win text.
            Press(m);
            Assert.True(c.btnSpin.gameObject.activeSelf && !c.bntSpin_WS.gameObject.activeSelf && c.winTextObject.activeSelf);
            Assert.True(c.txtWinCoin.gameObject.activeSelf && !a.szWildCoinTotal.gameObject.activeSelf);
        }

        [Fact]
        public void T22BonusPicksVeggiesAndAChickenAndCountsToItsCoin()
        {
            SlotManager m = Open("t22");
            SlotActCommon_t22 a = (SlotActCommon_t22)m.actCommon;
            // Shorter veggie idle time, so the automatic picks finish sooner; the 3000 s limit
            // below still allows for every automatic pick.
            a.veggiesOpenTime = 0.3f;
            Server.options["status"] = "BN";
            Server.options["matrix"] = NoWin;
            Spin();
            Assert.True(Engine.RunUntil(() => a.bounsGameTitle.gameObject.activeSelf, 20f));
            Host.Program.Call("SlotActCommon_t22.BounsGameSkip");
            Assert.True(Engine.RunUntil(() => a.basketObject.activeSelf, 5f));
            // Read once the basket shows; the test compares the bonus texts with this reply data.
            var ext = a.Get_ResSpinData<SlotActCommon_t22.Spin_Matrix_Ext_T22>("matrix").ext;
            Host.Program.Call("SlotActCommon_t22.OnClickVeggiesObejct", "0");
            Assert.True(a.bounsGameReusltObject[0].gameObject.activeSelf);
            // the rest are picked after the idle time, up to the "E" entry; all slots open
            Assert.True(Engine.RunUntil(() => !a.basketObject.activeSelf, 3000f));
            Assert.True(Engine.RunUntil(() => a.bounsGameTitle.gameObject.activeSelf, 20f));
            Host.Program.Call("SlotActCommon_t22.BounsGameSkip");
            Assert.True(Engine.RunUntil(() => a.chickenObject[2].gameObject.activeSelf, 20f));
            Host.Program.Call("SlotActCommon_t22.OnClickChickenObject", "2");
            Assert.True(Engine.RunUntil(() => a.shareFB.gameObject.activeSelf, 20f));
            int score = ext.minigame.step_one.score, mul = ext.minigame.step_two.multiple;
            // The chicken animation is named one below the multiple: a multiple of 3 plays "2".
            Assert.Equal((mul - 1).ToString(), Anim(a.chickenResultObject[2]));
            // Bonus text in the form score X multiple X 100 followed by the coin, such as "1,200 X
            // 3 X 100 $ 360,000", where the coin comes from the reply and is formatted with group
            // separators.
            Assert.Equal($"{score:n0} X {mul} X 100 $ {ext.coin:###,##0}", a.gameResultValue.text + " " + a.gameResultTotalValue.text);
            Host.Program.Call("SlotActCommon_t22.OnWildShare");
            Assert.False(a.gameResultPopUp.gameObject.activeSelf);
            Idle(m);
            Assert.EndsWith("bonus_game " + ext.coin.ToString("n0") + " coins at level 1 (slot 22)", Facebook.Unity.FB.StandIn.Shares[^1]);
        }

        [Fact]
        public void T22BonusInWildSpinsSharesAsAWildSpinShare()
        {
            SlotManager m = Open("t22");
            SlotActCommon_t22 a = (SlotActCommon_t22)m.actCommon;
            WildSpins(m);
            Server.options["status"] = "BN";
            Server.options["matrix"] = NoWin;
            Spin();
            Assert.True(Engine.RunUntil(() => a.bounsGameTitle.gameObject.activeSelf, 20f));
            // the wild spins' total takes the bonus's coin
            Assert.Equal(a.Get_ResSpinData<SlotActCommon_t22.Spin_Matrix_Ext_T22>("matrix").ext.coin, a.GetCoins_Congratulation);
            Host.Program.Call("SlotManager.OnBtn_FacebookShare_WildPopup", "300");
            Assert.EndsWith("bonus_spin 300 coins at level 1 (slot 22)", Facebook.Unity.FB.StandIn.Shares[^1]);
        }

        [Theory]
        [InlineData("t22")]
        [InlineData("t30")]
        public void ReelEffectsHighlightAReelAndKeepOneSpinning(string scene)
        {
            SlotManager m = Open(scene);
            SlotActCommon a = m.actCommon;
            // The test expects reel 0 to be highlighted and reel 1 overlit, with reel 1 still
            // spinning after reel 0 stops.
            Server.options["reel_effect"] = "1,2,0,0,0";
            Server.options["matrix"] = Win;
            Spin();
            Assert.True(Engine.RunUntil(() => a.reelHighlight[0].activeSelf, 20f));
            Assert.True(Engine.RunUntil(() => a.reelOverlight[1].activeSelf, 5f));
            Assert.True(m.reels[1].isSpin && !m.reels[0].isSpin);
            Idle(m);
        }

        [Fact]
        public void T22ResultClosedWhileCountingEndsOnTheServersCoin()
        {
            SlotManager m = Open("t22");
            SlotActCommon_t22 a = (SlotActCommon_t22)m.actCommon;
            Server.options["status"] = "BN";
            Server.options["matrix"] = NoWin;
            Spin();
            // Runs for both bonus steps. Each time the title is skipped, and the first twenty
            // veggie slots are clicked so that no idle timer has to pick.
            foreach (int i in Enumerable.Range(0, 2))
            {
                Assert.True(Engine.RunUntil(() => a.bounsGameTitle.gameObject.activeSelf, 20f));
                Host.Program.Call("SlotActCommon_t22.BounsGameSkip");
                Assert.True(Engine.RunUntil(() => a.basketObject.activeSelf || a.chickenObject[2].gameObject.activeSelf, 20f));
                foreach (int v in Enumerable.Range(0, 20))
                    Host.Program.Call("SlotActCommon_t22.OnClickVeggiesObejct", v.ToString());
            }
            Host.Program.Call("SlotActCommon_t22.OnClickChickenObject", "2");
            Assert.True(Engine.RunUntil(() => a.gameResultTotalValue.text.Length > 0, 20f));
            // Closed while the total still counts up; the total must then show the reply's coin,
            // not a partial count.
            Host.Program.Call("SlotActCommon_t22.ResultPopClose");
            Idle(m);
            Assert.Equal("$ " + a.Get_ResSpinData<SlotActCommon_t22.Spin_Matrix_Ext_T22>("matrix").ext.coin.ToString("###,##0"), a.gameResultTotalValue.text);
        }

        [Fact]
        public void T23SpinIntoWildSpinsHasNoStartSound()
        {
            SlotManager m = Open("t23");
            // Counts spin_start sounds played so far.
            int Starts() => m.ctrl_sound.played.Count(s => s == SoundCtrlType.spin_start);
            Server.options["status"] = "WS";
            Server.options["count"] = "1";
            Server.options["matrix"] = NoWin;
            Press(m);
            int n = Starts();
            Server.options["matrix"] = Win;
            // The winning spin ends wild spins and plays no start sound, while the next normal
            // spin plays one.
            Press(m);
            Assert.Equal(n, Starts());
            // CtrlPopup_t23 leaves its popups open
            Assert.Equal("Congratulation $300", m.ctrl_pop.view.popWin.text);
            Assert.True(m.ctrl_pop.view.popWin.gameObject.activeSelf);
            Press(m);
            Assert.Equal(n + 1, Starts());
        }

        [Fact]
        public void T26ReelsShowTheRowsOfTheirGroup()
        {
            SlotManager m = Open("t26");
            // one winning row: row 2 of the middle group (reels 3-5)
            Server.options["matrix"] = "[" + string.Join(",", Enumerable.Range(0, 15).Select(y => y == 7 ? "[\"F6\",\"W1\",\"F6\"]" : $"[\"F7\",\"{new[] { "F5", "F6", "M1" }[y / 5]}\",\"F8\"]")) + "]";
            Press(m);
            Assert.Equal("F5 W1 M12", string.Join(" ", Shown(m, 1, 2), Shown(m, 4, 2), Shown(m, 7, 4)));
            Assert.Equal("F6 M12", m.GetResultSymbolSprite(5, 2).name + " " + m.GetResultSymbolSprite(7, 0).name);
            Assert.Equal("$300", m.ctrl.txtWinCoin.text);
            // Only row 2 of columns 3, 4 and 5 has its win box lit, and exactly three boxes are
            // lit in all.
            Assert.Equal(new[] { 3, 4, 5 }, Enumerable.Range(0, 9).Where(x => m.actCommon.winBox[m.GetSymbolIndex(2, x)].activeSelf));
            Assert.Equal(3, m.actCommon.winBox.Count(b => b.activeSelf));
        }

        [Fact]
        public void T30PopupsAndBonusReels()
        {
            SlotManager m = Open("t30");
            SlotActCommon_t30 a = (SlotActCommon_t30)m.actCommon;
            // Five exp short of 1000, so the win below is expected to raise the level to 2.
            Server.users[SV.MY_INFO.id].exp = 995;
            // Every cell is WD; the expected popup is a BigWin of $1,500, shown after the
            // five-of-a-kind.
            Server.options["matrix"] = "[" + string.Join(",", Enumerable.Repeat("[\"WD\",\"WD\",\"WD\",\"WD\",\"WD\"]", 3)) + "]";
            Spin();
            // five of a kind first, then the level-up and the big win
            Assert.True(Engine.RunUntil(() => m.ctrl_pop.view.popWin.text.StartsWith("BigWin"), 20f));
            Assert.Equal("BigWin $1,500 2", m.ctrl_pop.view.popWin.text + " " + LobbySystemManager.instance.myLabels.h_level.text);
            Idle(m);
            Server.options["status"] = "WS";
            Server.options["count"] = "2";
            Server.options["matrix"] = NoWin;
            Spin();
            Assert.True(Engine.RunUntil(() => a.bonusSpinStartBtn.activeSelf, 20f));
            Host.Program.Call("SlotActCommon_t30.OnBonusSpinStart");
            Idle(m);
            Server.options["matrix"] = NoWin;
            Press(m);
            var reel = a.Get_ResSpinData<SlotActCommon_t30.BonusSpinMatrix>("matrix").ext.bonus_reel;
            string[] w = { "W1", "W2", "W3", "W5", "W8" };
            // Each bonus reel symbol maps to its position in w plus one: W5 is at index 3, so the
            // animation is expected to be "4". A symbol missing from w gives IndexOf -1, so "0".
            Assert.Equal(reel.Select(r => (System.Array.IndexOf(w, r) + 1).ToString()), a.bonusSpinSp.Select(Anim));
        }
    }
}
