/*
 * Plays the lotto bonus popup from the lobby against server state set directly. Open makes a new
 * guest, sets the server machine's tickets and first jackpot row, opens the popup and waits out
 * its opening. Spin picks the server's draw through Server.options and runs until the draw has
 * played. Tests check labels, badges and animations, the RewardCollect and jackpot popups after a
 * win, what error replies leave unchanged, and the diamond arithmetic of buying tickets. Player
 * reads the guest's server record for server-side balances.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using ZALDAREX.Casino;
using static Game.Tests.LobbyTests;
using static Host.Program;

namespace Game.Tests
{
    public class LottoTests : GameTest
    {
        /// <summary>
        /// Looked up on each use, so it follows the guest the current test created.
        /// </summary>
        static GameServer.User Player { get { return Server.UserOf(SV.MY_INFO.id); } }

        static Lotto Open(int ticket = 3, int jp1 = 0)
        {
            Lobby();
            // Set on the server before the popup opens, so the popup's first reply carries these
            // values.
            var m = Player.Get<GameServer.Handlers_Bonus.LottoMachine>("lotto");
            m.ticket = ticket;
            m.jp[0] = jp1;
            // L is written first so a test can see the open popup replace it with 2.
            SV.MY_INFO.buy_loc = "L";
            Call("LobbySystemManager.OpenPopup", "Lotto", "false", "");
            Land();
            Engine.RunFor(1.1f);
            return Get<Lotto>();
        }

        /// <summary>Spins and runs until the draw has played out.</summary>
        static void Spin(Lotto l, string ball)
        {
            // The option picks the draw result, and C, none and J1 are used below.
            Server.options["lotto"] = ball;
            Call("Lotto.OnSpinClick");
            // Checked right after the click, before the reply: the background blocker is up, the
            // spin button is disabled and the girl is spinning.
            Assert.True(l.myGameObjects.bg.activeSelf);
            Assert.Equal(UIButtonColor.State.Disabled, l.myGameObjects.bt_spin.GetComponent<UIButton>().state);
            Assert.Equal("girl_spin", l.mini_game.spine_girl.AnimationName);
            Land();
            Engine.RunFor(2.1f);
        }

        [Fact]
        public void OpensWithJackpotsProductsMarksAndTickets()
        {
            // jp1 = 2 lights the first two marks of the first jackpot row, giving true, true,
            // false.
            var l = Open(3, 2);
            Assert.Equal("2", SV.MY_INFO.buy_loc);
            Assert.Equal(new[] { "$ 5,000,000", "$ 20,000,000", "$ 100,000,000" }, new[] { l.myLabels.reward1, l.myLabels.reward2, l.myLabels.reward3 }.Select(x => x.text));
            Assert.Equal(new[] { "x 20", "x 40", "x 60" }, l.myLabels.item_prices.Select(x => x.text));
            Assert.Equal(new[] { "5", "10", "15" }, l.myLabels.item_tickectsQuantity.Select(x => x.text));
            Assert.Equal(new[] { true, true, false }, l.myGameObjects.j_badge1.Select(b => b.activeSelf));
            Assert.Equal("3", l.myLabels.tickectCount.text);
            Assert.True(l.myGameObjects.bt_collect.activeSelf);
            Assert.Equal("lotto_idle", l.mini_game.spine_machine.AnimationName);
        }

        [Fact]
        public void AWinningDrawPaysThroughRewardCollect()
        {
            var l = Open();
            Spin(l, "C");
            // Draw C uses a ticket, 3 to 2, and pays 50,000 coins, which reach the lobby label on
            // close: 1,010,000 + 50,000 = 1,060,000.
            Assert.Equal("2", l.myLabels.tickectCount.text);
            Assert.Equal("50,000 Coins", Get<RewardCollect>().lb_rewardDesc.text);
            Call("RewardCollect.OnCloseClick");
            Assert.Equal("1,060,000", LobbySystemManager.instance.myLabels.h_coin.text);
            Assert.False(l.myGameObjects.bg.activeSelf);
        }

        [Fact]
        public void ALosingDrawLeavesTheMachineReadyAndNoTicketsStopsIt()
        {
            var l = Open(2);
            Spin(l, "none");
            Assert.False(l.myGameObjects.bg.activeSelf);
            Assert.Equal(UIButtonColor.State.Normal, l.myGameObjects.bt_spin.GetComponent<UIButton>().state);
            Assert.False(LobbySystemManager.instance.IsThePopupOpened(PopUpType.RewardCollect));
            Spin(l, "none");
            Assert.Equal("0", l.myLabels.tickectCount.text);
            // A click with 0 tickets starts no draw. The blocker stays off, and only the two
            // earlier requests used a ticket.
            Call("Lotto.OnSpinClick");
            Land();
            Assert.False(l.myGameObjects.bg.activeSelf);
            Assert.Equal(2, Server.requests.Count(r => (string)r["msgid"] == "20110" && (int)r["use_ticket"] == 1));
        }

        [Fact]
        public void AnErrorReplyDrawsNothingBuysNothingAndRefillsNothing()
        {
            var l = Open();
            // A first good draw leaves 2 tickets, so any later change would show.
            Spin(l, "C");
            Call("RewardCollect.OnCloseClick");
            // With the error reply the draw shows no reward and no blocker, the machine returns to
            // idle, and 2 tickets remain.
            Server.options["err_code"] = "9100";
            Spin(l, "C");
            Assert.False(LobbySystemManager.instance.IsThePopupOpened(PopUpType.RewardCollect) || l.myGameObjects.bg.activeSelf);
            Assert.Equal("lotto_idle", l.mini_game.spine_machine.AnimationName);
            Assert.Equal("2", l.myLabels.tickectCount.text);
            foreach (string[] click in new[] { new[] { "Lotto.OnBuyTicketClick", "0" }, new[] { "Lotto.OnFreeTicketCollectClick" } })
            {
                // Set before each click so both the buy and the free-ticket requests meet the
                // error. Neither may leave the loading effect or a purchase confirmation behind,
                // nor change the count.
                Server.options["err_code"] = "9100";
                Call(click[0], click.Skip(1).ToArray());
                Land();
                Assert.False(LobbySystemManager.instance.go_loadingEffect.activeSelf || LobbySystemManager.instance.IsThePopupOpened(PopUpType.PurchaseConfirm));
                Assert.Equal("2", l.myLabels.tickectCount.text);
            }
        }

        [Fact]
        public void ACompletedRowOpensItsJackpotPopupWhichShares()
        {
            var l = Open(3, 2);
            // With two marks already lit, J1 lights the third and completes the row.
            Spin(l, "J1");
            Call("RewardCollect.OnCloseClick");
            Assert.True(l.myGameObjects.j_badge1[2].activeSelf);
            // After 2.6 s the row's marks clear and the jackpot popup shows the first jackpot,
            // $5,000,000, with a back button.
            Engine.RunFor(2.6f);
            Assert.False(l.myGameObjects.j_badge1[0].activeSelf);
            var jp = Get<Lotto_JackpotPopup>();
            Assert.Equal("$ 5,000,000", jp.lb_reward_coin.text);
            Assert.True(jp.btn_Back.activeSelf);
            // Sharing needs a Facebook login. Once posted, lastPostId is set and the popup closes.
            Facebook.Unity.FB.LogInWithReadPermissions();
            Call("Lotto_JackpotPopup.OnShareClick");
            Engine.RunFor(1.1f);
            Assert.NotNull(FacebookManager.instance.lastPostId);
            Assert.False(LobbySystemManager.instance.IsThePopupOpened(PopUpType.Lotto_Jackpot));
            // a J3 popup after it shows its own buttons
            Call("LobbySystemManager.OpenPopup", "Lotto_Jackpot", "false", "SetRewardInfo", "{\"jp_reward\":100000000,\"is_btn\":true}");
            Engine.RunFor(0.5f);
            Assert.True(jp.btn_share.activeSelf && jp.btn_close.activeSelf && !jp.btn_Back.activeSelf);
            Assert.Equal("$ 100,000,000", jp.lb_reward_coin.text);
        }

        [Fact]
        public void FreeTickets()
        {
            var l = Open();
            Tapjoy.Events.Clear();
            // Free tickets take the count from 3 to 6, start the refill timer and send Tapjoy the
            // value 6.
            Call("Lotto.OnFreeTicketCollectClick");
            Land();
            Assert.Equal("6", l.myLabels.tickectCount.text);
            Assert.True(l.myGameObjects.timer.activeSelf);
            Assert.True(HttpResponseManager.instance.res_bonus_lounge.lotto > 14000);
            Assert.Contains(Tapjoy.Events, e => e.Key == "Lotto/EarnFreeTicket" && e.Value == 6);
        }

        [Fact]
        public void BuyingTicketsWithAndWithoutEnoughDiamonds()
        {
            var l = Open();
            // Option 0 is 5 tickets at x 20 diamonds: 100 - 20 = 80 diamonds, 3 + 5 = 8 tickets,
            // and the confirmation shows 20.
            Call("Lotto.OnBuyTicketClick", "0");
            Land();
            Assert.Equal("80", LobbySystemManager.instance.myLabels.h_diamond.text);
            Assert.Equal("8", l.myLabels.tickectCount.text);
            Assert.Equal("20", Get<PurchaseConfirm>().lb_price.text);
            // Option 2 costs 60, leaving 20. Option 1 then costs 40, so the failure names a
            // shortfall of 40 - 20 = 20, and the server balance stays 20.
            Call("Lotto.OnBuyTicketClick", "2");
            Land();
            Call("Lotto.OnBuyTicketClick", "1");
            Land();
            Assert.Contains("You need more 20 diamonds.", Get<PurchaseFailed>().lb_content.text);
            Assert.Equal(20, Player.diamond);
        }
    }
}
