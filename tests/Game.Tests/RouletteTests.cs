/*
 * Plays the roulette bonus popup from the lobby. Open makes a new guest, sets the server board's
 * reward and status, opens the popup and lands its reply, and Board reads that board back.
 * Server.options choose stab results, rewards and error codes. Tests follow knife counts, reward
 * labels, animations, the refill timer, collecting into RewardCollect or the jackpot popup, and
 * the knife shop.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using ZALDAREX.Casino;
using static Game.Tests.LobbyTests;
using static Host.Program;

namespace Game.Tests
{
    public class RouletteTests : GameTest
    {
        static GameServer.Handlers_Bonus.RouletteBoard Board()
        {
            // Looked up on each call, so it follows the current guest's account.
            return Server.UserOf(SV.MY_INFO.id).Get<GameServer.Handlers_Bonus.RouletteBoard>("roulette");
        }

        static Roulette Open(long reward = 0, int status = 0)
        {
            Lobby();
            Board().reward = reward;
            Board().status = status;
            // L is set so tests can see the open popup change buy_loc to 1 and closing put L back.
            SV.MY_INFO.buy_loc = "L";
            Call("LobbySystemManager.OpenPopup", "Roulette", "false", "");
            Land();
            return Roulette.instance;
        }

        [Fact]
        public void OpensWithTheBoardAndRestoresTheBuyLocation()
        {
            var r = Open();
            Assert.True(r.go_container.activeSelf);
            Assert.Equal("1", SV.MY_INFO.buy_loc);
            // A new board holds 3, 2 and 1 knives of the three kinds. With nothing won it shows
            // the free-knife collect button, not the reward one.
            Assert.Equal(new[] { "3", "2", "1" }, new[] { r.myLabels.knife1_auantity, r.myLabels.knife2_auantity, r.myLabels.knife3_auantity }.Select(l => l.text));
            Assert.False(r.myGameObjects.bt_rewardCollect.activeSelf);
            Assert.True(r.myGameObjects.bt_collect.activeSelf);
            Assert.Equal("effect_green_light", r.mini_game.spine_holeLights[0].AnimationName);
            LobbySystemManager.instance.ClosePopup(PopUpType.Roulette);
            Assert.Equal("L", SV.MY_INFO.buy_loc);

            // Status 1 with 300,000 offers the reward button, and the next prize shows as twice
            // the reward, $600,000.
            r = Open(300000, 1);
            Assert.True(r.myGameObjects.bt_rewardCollect.activeSelf);
            Assert.StartsWith("Collect the prizes\nand challenge", r.myLabels.collect.text);
            Assert.Equal("$300,000", r.myLabels.reward.text);
            Assert.Equal("$600,000", r.myLabels.winPrize.text);
        }

        [Fact]
        public void ALosingThenAWinningStab()
        {
            var r = Open();
            Server.options["roulette"] = "lose";
            // Hole 2 takes the default first knife: the count drops from 3 to 2 and the knife
            // animation starts before any reply.
            Call("Roulette.OnHoleClick", "2");
            Assert.Equal("2", r.myLabels.knife1_auantity.text);
            Assert.Equal("green_2", r.mini_game.spine_knives[2].AnimationName);
            Land();
            Engine.RunFor(1.1f);
            // The losing reply plays fail, yet the reward becomes $100,000 with collect available.
            Assert.Equal("fail", r.mini_game.spine_character.AnimationName);
            Assert.True(r.myGameObjects.bt_rewardCollect.activeSelf);
            Assert.Equal("$100,000", r.myLabels.reward.text);

            // a slow reply, landing after the knife's animation, still decides the round
            Server.options["roulette"] = "win";
            Call("Roulette.OnSelectKnifeClick", "3");
            Game.Net.HttpManager.isLock = true;
            // Knife 3 is chosen, and the lock holds the request through 1.1 s of knife animation.
            // After release, the late reply still decides the round as a win.
            Call("Roulette.OnHoleClick", "5");
            Engine.RunFor(1.1f);
            Game.Net.HttpManager.isLock = false;
            Land();
            Assert.Equal("win", r.mini_game.spine_character.AnimationName);
            Assert.True(r.myGameObjects.rewardCollectTouchPVBG.activeSelf);
            Engine.RunFor(1f);
            Assert.Equal("$1,600,000", r.myLabels.reward.text);
            // The board records each used hole with its knife number: 1 in hole 2 and 3 in hole 5.
            Assert.Equal(new[] { 0, 0, 1, 0, 0, 3, 0, 0 }, Board().matrix);
        }

        [Fact]
        public void ARefusedStabCollectOrRefillChangesNothing()
        {
            var r = Open(100000);
            // The refused stab gives the knife back, re-enables hole 2 and plays neither a knife
            // nor fail. The code is set again before each later call.
            Server.options["err_code"] = "5001";
            Call("Roulette.OnHoleClick", "2");
            Land();
            Engine.RunFor(1.1f);
            Land();
            Assert.Equal("3", r.myLabels.knife1_auantity.text);
            Assert.True(r.mini_game.bt_holes[2].GetComponent<BoxCollider>().enabled);
            Assert.Equal(string.Empty, r.mini_game.spine_knives[2].AnimationName);
            Assert.NotEqual("fail", r.mini_game.spine_character.AnimationName);
            Server.options["err_code"] = "5001";
            // A refused collect opens no RewardCollect and keeps the $100,000 reward.
            Call("Roulette.OnRewardCollectClick");
            Land();
            Assert.False(LobbySystemManager.instance.IsThePopupOpened(PopUpType.RewardCollect));
            Assert.True(r.myGameObjects.bt_rewardCollect.activeSelf);
            Assert.Equal("$100,000", r.myLabels.reward.text);
            Server.options["err_code"] = "5001";
            // A refused refill keeps 3 knives and clears the loading effect.
            Call("Roulette.OnFreeKnifeCollectClick");
            Land();
            Assert.Equal("3", r.myLabels.knife1_auantity.text);
            Assert.False(LobbySystemManager.instance.go_loadingEffect.activeSelf);
        }

        [Fact]
        public void FreeKnivesRestartTheTimerWhichEndsInTheCollectButton()
        {
            var r = Open();
            Tapjoy.Events.Clear();
            // Free knives take the first kind from 3 to 6 and start a timer, which the pattern
            // expects at 03 or 04 hours.
            Call("Roulette.OnFreeKnifeCollectClick");
            Land();
            Assert.Equal("6", r.myLabels.knife1_auantity.text);
            Assert.True(r.myGameObjects.timer.activeSelf);
            Assert.Matches(@"^0[34]:[0-5]\d:[0-5]\d", r.myLabels.timer.text);
            Assert.True(HttpResponseManager.instance.res_bonus_lounge.roulette > 14000);
            Assert.Contains(Tapjoy.Events, e => e.Key == "Roulette/EarnFreeKnife" && e.Value == 9);
            // reopened later: the timer in whole seconds
            LobbySystemManager.instance.ClosePopup(PopUpType.Roulette);
            Call("LobbySystemManager.OpenPopup", "Roulette", "false", "");
            Land();
            // Reopened, the label ends at whole seconds, as the $ anchor requires.
            Assert.Matches(@"^0[34]:[0-5]\d:[0-5]\d$", r.myLabels.timer.text);
            // With the refill time cut to 2 s, the timer ends within 3.5 s and the collect button
            // returns.
            TimerManager.instance.RouletteRefillKnifeTime = 2;
            Engine.RunFor(3.5f);
            Assert.False(r.myGameObjects.timer.activeSelf);
            Assert.True(r.myGameObjects.bt_collect.activeSelf);
        }

        [Fact]
        public void CollectingBelowTheJackpotLineClosesIntoApplyReward()
        {
            var r = Open(100000);
            Call("Roulette.OnRewardCollectClick");
            Land();
            Assert.Equal("100,000 Coins", Get<RewardCollect>().lb_rewardDesc.text);
            Call("RewardCollect.OnCloseClick");
            // The 100,000 is paid when RewardCollect closes: 1,010,000 + 100,000 = 1,110,000, and
            // the reward label drops to $0.
            Assert.Equal("1,110,000", LobbySystemManager.instance.myLabels.h_coin.text);
            Assert.Equal("$0", r.myLabels.reward.text);
            Assert.False(LobbySystemManager.instance.IsThePopupOpened(PopUpType.RewardCollect));
        }

        [Fact]
        public void CollectingFromTheJackpotLineOpensTheJackpotPopup()
        {
            // With status 1 and a reward of 90,000,000, collecting opens the jackpot popup instead
            // and credits at once: 1,010,000 + 90,000,000 = 91,010,000.
            Server.options["roulette_reward"] = "90000000";
            var r = Open(0, 1);
            Call("Roulette.OnRewardCollectClick");
            Land();
            Assert.True(LobbySystemManager.instance.IsThePopupOpened(PopUpType.Lotto_Jackpot));
            Assert.Equal("$ 90,000,000", Get<Lotto_JackpotPopup>().lb_reward_coin.text);
            Assert.Equal("91,010,000", LobbySystemManager.instance.myLabels.h_coin.text);
        }

        [Fact]
        public void TheShopFetchesItsListOnceAndSells()
        {
            var r = Open();
            Call("Roulette.OnBuyClick");
            Land();
            Assert.True(Get<RouletteShop>().go_container.activeSelf);
            LobbySystemManager.instance.ClosePopup(PopUpType.RouletteShop);
            Call("Roulette.OnBuyClick");
            Land();
            // Two shop opens send the list request 20070 only once.
            Assert.Single(Server.requests, q => (string)q["msgid"] == "20070");
            Tapjoy.Events.Clear();
            // Buying knife_2 with option 1 costs 20 diamonds (100 to 80), logs the spend to
            // Tapjoy, and raises the second kind from 2 to 7 knives.
            Run(Http_Bonus.IE_Req_Buy_Roulette_Product("knife_2", "1"));
            Assert.Equal(80, HttpResponseManager.instance.my_common.resource_info.diamond);
            Assert.Contains(Tapjoy.Events, e => e.Key == "Diamond/Roulette_Use/1" && e.Value == 20);
            Assert.Equal(7, Board().knives[1]);
        }
    }
}
