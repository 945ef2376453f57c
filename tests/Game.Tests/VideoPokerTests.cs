/*
 * Drives the video poker scene end to end through the GameTest harness: each test registers a
 * fresh server user, enters table 1, then presses UI handlers by name and lets the engine run so
 * the server round trips and on-screen updates finish before the labels, sprites and buttons are
 * asserted. The server's "vp_cards" option fixes which cards are dealt, drawn or revealed in the
 * gamble. Amounts and balances are checked as the formatted label text.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using ZALDAREX.Casino;

namespace Game.Tests
{
    public class VideoPokerTests : GameTest
    {
        /// <summary>
        /// Counts players across all tests so each one gets its own id and a server user with
        /// default state.
        /// </summary>
        static int players;
        VideoPokerUIManager ui;

        static GameServer.User NewPlayer()
        {
            // The pre-increment makes the first id "vp1". The id must be set before Enter so the
            // scene loads as this user.
            SV.MY_INFO.id = "vp" + ++players;
            return Server.UserOf(SV.MY_INFO.id);
        }

        void Enter()
        {
            Run(Host.Scenes.EnterVideoPoker(1));
            // Lets the scene finish loading, so the UI manager exists before it is looked up.
            Engine.RunFor(0.3f);
            ui = Object.FindObjectOfType<VideoPokerUIManager>();
        }

        static void Press(string handler, params string[] args)
        {
            Host.Program.Call("VideoPokerManager." + handler, args);
        }

        /// <summary>Deals the cards given (then any draw cards); the server suggests the holds.</summary>
        static void Deal(string cards)
        {
            // The option is read when the deal request is served, so it must be set before the
            // press. Cards after the fifth are used as draw replacements.
            Server.options["vp_cards"] = cards;
            Press("OnDealClick");
            Engine.RunFor(4f);
        }

        /// <summary>Deals, holds as the server suggests, draws.</summary>
        static void Play(string cards)
        {
            Deal(cards);
            Press("OnDrawClick");
            Engine.RunFor(5f);
        }

        /// <summary>
        /// Returns the labels' texts in argument order, so one Assert.Equal can compare several
        /// values at once.
        /// </summary>
        string[] Texts(params UILabel[] labels) { return labels.Select(l => l.text).ToArray(); }

        [Fact]
        public void AFreshTableLaysOutThePayTableAndTheBet()
        {
            NewPlayer();
            Enter();
            Assert.Equal(GlobalGameModel.SCENE.VIDEOPOKER, Singleton<GlobalGameModel>.Instance.currentScene);
            Assert.Equal(1, Singleton<GlobalGameModel>.Instance.lastVideoPokerId);
            VideoPokerUIManager.PayTable pt = ui.myLabels.paytable;
            Assert.Equal(new[] { "ROYAL FLUSH", "X 0", "4000", "5" }, Texts(pt.pName[0], pt.count[0], pt.payTableBetLevels[4].betLevel[0], pt.payTableBetLevels[4].betLevel[9]));
            // Every highlight row must have the same height; row 9 sits at -162 within a tolerance
            // of one decimal place.
            Assert.All(ui.mySprites.payTableHighighlight, h => Assert.Equal(18, h.height));
            Assert.Equal(-162f, ui.mySprites.payTableHighighlight[9].transform.localPosition.y, 1);
            Assert.True(ui.mySprites.backLine[8].gameObject.activeSelf);
            VideoPokerUIManager.Labels l = ui.myLabels;
            Assert.Equal(new[] { "1", "0/1", "100", "1,000,000", "100", "0" }, Texts(l.hands, l.currentHand, l.coinValue, l.balance, l.totalBet, l.totalWin));
            Assert.Equal(UIButtonColor.State.Pressed, ui.myButtons.betLevel[0].state);
            Assert.False(ui.myButtons.foot[7].gameObject.activeSelf);
        }

        [Fact]
        public void ADealtHandAndAnOpenGambleAreResumed()
        {
            NewPlayer();
            Enter();
            Deal("HA,HK,HQ,HJ,HT");
            // Entering again while a hand is dealt must restore the cards and the server's
            // suggested holds, all five for a royal flush.
            Enter();
            Assert.Equal("HT", ui.mySprites.card[4].sp_mainCard.spriteName);
            Assert.All(ui.myButtons.hold, b => Assert.Equal(UIButtonColor.State.Pressed, b.state));
            Assert.True(ui.myButtons.foot[7].gameObject.activeSelf && !ui.myButtons.foot[6].gameObject.activeSelf);
            // the bet stays as dealt until the draw
            Press("OnHandsPlusClick");
            Assert.Equal("1", ui.myLabels.hands.text);
            // The draw pays the royal flush at the dealt bet of 1 hand × 100, which is 25,000.
            Press("OnDrawClick");
            Engine.RunFor(5f);
            Assert.Equal("25,000", ui.myLabels.totalWin.text);
            Press("OnGambleClick");
            Engine.RunFor(1f);
            // Re-entering with a gamble open restores the gamble window. The colour and shape
            // offers are 2× and 4× the 25,000 win.
            Enter();
            Assert.True(ui.gambleWindow.activeSelf);
            Assert.Equal(new[] { "25,000", "50,000", "100,000" }, Texts(ui.myLabels.gambleTotalWin, ui.myLabels.gambleColorCoin, ui.myLabels.gambleShapeCoin));
        }

        [Fact]
        public void BetsChangeAndAMaxBetOverTheBalanceOpensThePopup()
        {
            NewPlayer().coin = 100000;
            Enter();
            Press("OnBetLevelClick", "3");
            Press("OnHandsPlusClick");
            Press("OnCoinValuePlusClick");
            VideoPokerUIManager.Labels l = ui.myLabels;
            // The totals follow hands × coin value × bet level: 1 × 100 × 1 = 100 at the start, 3
            // × 500 × 3 = 4,500 here and 1 × 100 × 3 = 300 after both minus presses. The bet level
            // argument "3" maps to button index 2.
            Assert.Equal(new[] { "3", "500", "4,500" }, Texts(l.hands, l.coinValue, l.totalBet));
            Assert.Equal(UIButtonColor.State.Pressed, ui.myButtons.betLevel[2].state);
            Press("OnHandsMinusClick");
            Press("OnCoinValueMinusClick");
            Assert.Equal("300", l.totalBet.text);
            Assert.False(ui.maxBetPopup.activeSelf);
            Press("OnCurrentBetLevelClick");
            Engine.Step();
            Assert.True(ui.betLevelPopUpList.container.activeSelf);
            Press("OnBetMaxClick");
            Engine.RunFor(1f);
            // The max bet is 10 × 5,000 × 5 = 250,000, which is over the 100,000 balance, so the
            // popup opens and no 60030 request is sent for this player.
            Assert.Equal(new[] { "10", "5,000", "250,000" }, Texts(l.hands, l.coinValue, l.totalBet));
            Assert.True(ui.maxBetPopup.activeSelf);
            Assert.DoesNotContain(Server.requests, r => (string)r["msgid"] == "60030" && (string)r["uid"] == SV.MY_INFO.id);
        }

        [Fact]
        public void DealHoldAndDrawPayAWinningHandOnly()
        {
            GameServer.User p = NewPlayer();
            Enter();
            Deal("S2,H5,D9,CJ,S7,D3");
            Assert.Equal("CJ", ui.mySprites.card[3].sp_mainCard.spriteName);
            Assert.All(ui.myButtons.hold, b => Assert.Equal(UIButtonColor.State.Normal, b.state));
            // Holding all five and then pressing card 4 again releases it. Only that card is
            // replaced, by the sixth dealt card D3, while S2 stays.
            for (int i = 0; i < 5; i++)
                Press("OnCardHoldClick", i.ToString());
            Press("OnCardHoldClick", "4");
            Press("OnDrawClick");
            Engine.RunFor(4f);
            Assert.Equal(new[] { "S2", "D3" }, new[] { 0, 4 }.Select(i => ui.mySprites.card[i].sp_mainCard.spriteName));
            // The losing hand costs the 100 bet: 1,000,000 − 100 = 999,900.
            Assert.Equal(new[] { "0", "999,900" }, Texts(ui.myLabels.totalWin, ui.myLabels.balance));
            Assert.False(ui.myButtons.foot[4].isEnabled);

            // The exp is set just below where this hand's result lifts the player to level 2,
            // which the lobby's level label and level-up animation then show.
            p.exp = 950;
            Play("HA,HK,HQ,HJ,HT");
            Assert.Equal(new[] { "ROYAL FLUSH", "X 1", "25,000", "1,026,800" }, Texts(ui.myLabels.mainResult, ui.myLabels.paytable.count[0], ui.myLabels.totalWin, ui.myLabels.balance));
            Assert.True(ui.myButtons.foot[4].isEnabled);
            LobbySystemManager lobby = LobbySystemManager.instance;
            Assert.Equal(new[] { "2", "1,002,000" }, Texts(lobby.myLabels.h_level, lobby.myLabels.h_coin));
            Assert.Equal("levelup", lobby.spine_levelUp.AnimationName);

            p.level = 4;
            p.exp = 4000;
            // With the level and exp set this way, this hand opens the lobby's gift box popup
            // showing 5,000 coins.
            Play("HA,HK,HQ,HJ,HT");
            Assert.True(lobby.IsThePopupOpened(PopUpType.GiftBox));
            Assert.Equal("5,000", lobby.popupManager.myPopups.giftbox.GetComponent<GiftBox>().lb_coin.text);
        }

        [Fact]
        public void SkipJumpsToTheLastHandAndTheServerTotals()
        {
            NewPlayer();
            Enter();
            Press("OnHandsPlusClick");
            Press("OnDealClick");
            Engine.RunFor(4f);
            Press("OnDrawClick");
            // Waits for the draw response itself rather than a fixed time, so the skip press lands
            // while the three hands are still being shown.
            Assert.True(Engine.RunUntil(() => Http_VideoPoker.isDrawLoaded, 5f));
            Engine.Step();
            Press("OnHandSpeedClick", "0");
            Engine.RunFor(2f);
            HttpResponseManager hrm = HttpResponseManager.instance;
            // After skipping, the labels must equal the server's draw totals, and the last card
            // shows the final card of the third hand.
            Assert.Equal(new[] { "3/3", hrm.r_draw.get_coin.ToString("n0"), hrm.my_common.resource_info.coin.ToString("n0") }, Texts(ui.myLabels.currentHand, ui.myLabels.totalWin, ui.myLabels.balance));
            Assert.Equal(hrm.r_draw.draw_hands[2].hands.Last(), ui.mySprites.card[4].sp_mainCard.spriteName);
            Assert.False(ui.handSpeedPopUp.activeSelf);
        }

        [Fact]
        public void GambleWinsCollectsAndLoses()
        {
            NewPlayer();
            Enter();
            Play("HA,HK,HQ,HJ,HT");
            Press("OnGambleClick");
            Engine.RunFor(1f);
            Assert.True(ui.gambleWindow.activeSelf && !ui.mainWindow.activeSelf);
            // The win is not in the balance while the gamble is open, so the balance is still
            // 999,900.
            Assert.Equal(new[] { "25,000", "999,900" }, Texts(ui.myLabels.gambleTotalWin, ui.myLabels.balance));
            Server.options["vp_cards"] = "HA";
            // Betting "R" with HA revealed wins and doubles 25,000 to 50,000. The shape offer
            // becomes 4 × 50,000.
            Press("OnGambleSelect", "R");
            Engine.RunFor(3f);
            Assert.Equal(new[] { "50,000", "200,000" }, Texts(ui.myLabels.gambleTotalWin, ui.myLabels.gambleShapeCoin));
            Assert.Equal(new[] { "card_back", "HA" }, new[] { ui.mySprites.gambleCard, ui.mySprites.gambleLastCards[0] }.Select(c => c.sp_mainCard.spriteName));
            Assert.True(ui.myButtons.gambleCollect.isEnabled);
            Press("OnGambleCollectClick");
            Engine.RunFor(1f);
            Assert.True(ui.mainWindow.activeSelf && !ui.gambleWindow.activeSelf);
            // Collecting adds the 50,000 to the balance: 999,900 + 50,000 = 1,049,900.
            Assert.Equal("1,049,900", ui.myLabels.balance.text);

            Play("HA,HK,HQ,HJ,HT");
            Press("OnGambleClick");
            Engine.RunFor(1f);
            Server.options["vp_cards"] = "HK";
            // Betting "S" with HK revealed loses the whole win and closes the gamble. The balance
            // only drops by the 100 bet, to 1,049,800.
            Press("OnGambleSelect", "S");
            Engine.RunFor(4f);
            Assert.True(ui.mainWindow.activeSelf && !ui.gambleWindow.activeSelf);
            Assert.Equal("1,049,800", ui.myLabels.balance.text);
            // The new revealed card lands at index 1 of the last-cards row.
            Assert.Equal("HK", ui.mySprites.gambleLastCards[1].sp_mainCard.spriteName);
        }
    }
}
