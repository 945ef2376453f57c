using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZALDAREX.Casino;
using static Host.Program;

namespace Game.Tests
{
    public class LobbyTests : GameTest
    {
        /// <summary>A new guest logs in (its Welcome popup queued unless dropped), then enters the lobby.</summary>
        internal static LobbySystemManager Lobby(bool welcome = false)
        {
            SV.LOBBY_ENTER_POPUPS.Clear();
            Facebook.Unity.FB.LogOut();
            SceneManager.LoadScene("2 Login");
            Settle();
            Call("LoginSceneManager.GuestLoginClick");
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "3 LobbyLoading", 10f));
            if (!welcome)
                SV.LOBBY_ENTER_POPUPS.Clear();
            SceneManager.LoadScene("4 Lobby");
            Settle();
            return LobbySystemManager.instance;
        }

        internal static T Get<T>() where T : Component { return Object.FindObjectOfType<T>(); }

        [Fact]
        public void EnterPopupsOpenOneAfterAnother()
        {
            var lsm = Lobby(true);
            SV.LOBBY_ENTER_POPUPS.Add(LobbyHelper.GetLobbyPopupsForm(PopUpType.Sales_Popup,
                JsonConvert.SerializeObject(new SalesPopup.SalesPopupInfo { popup = new obj_Popup_List { image = "sale.png", link_arr = new() } })));
            Assert.Equal("1,010,000", lsm.myLabels.h_coin.text);
            Assert.Equal("[FFFF00FF]10,000 [FFFFFFFF]Coins", Get<Welcome>().lb_reward.text);
            Assert.Equal(1, lsm.GetActivePopupCounts());
            Call("LobbySystemManager.ClosePopup", "Welcome");
            Assert.True(lsm.IsThePopupOpened(PopUpType.Sales_Popup));
            Assert.Equal("sale.png", Get<SalesPopup>().lb_image.text);
            Assert.Empty(SV.LOBBY_ENTER_POPUPS);
        }

        [Fact]
        public void RewardCollectShowsTheRewardAndForwardsItsClose()
        {
            var lsm = Lobby();
            lsm.OpenPopup(PopUpType.Shop, false, "");
            lsm.OpenPopup(PopUpType.RewardCollect, false, "SetRewardInfo", JsonConvert.SerializeObject(new RewardCollect.RewardPopupInfo
                { closeEventTarget = PopUpType.Shop, methodNameInCommon = "OnDiamondsClick", rewardType = ItemType.C, rewardItemQuantity = 10000 }));
            var rc = Get<RewardCollect>();
            Assert.Equal("icon_coin", rc.sp_itemIcon.spriteName);
            Assert.Equal("10,000 Coins", rc.lb_rewardDesc.text);
            Call("RewardCollect.OnCloseClick");
            Assert.False(lsm.IsThePopupOpened(PopUpType.RewardCollect));
            Assert.True(Get<Shop>().go_diamonds.activeSelf);
        }

        [Fact]
        public void PurchaseFailedTellsTheShortfallAndLeadsToTheShop()
        {
            var lsm = Lobby();
            lsm.OpenPopup(PopUpType.PurchaseFailed, false, "SetContent", "50");
            Assert.Contains("You need more 50 diamonds.", Get<PurchaseFailed>().lb_content.text);
            Call("PurchaseFailed.OnShopClick");
            Assert.False(lsm.IsThePopupOpened(PopUpType.PurchaseFailed));
            Assert.True(Get<Shop>().go_diamonds.activeSelf);
            lsm.OpenPopup(PopUpType.PurchaseFailed, false, "SetContent", "5");
            Call("PurchaseFailed.OnDontMindClick");
            Assert.False(lsm.IsThePopupOpened(PopUpType.PurchaseFailed));
        }

        [Fact]
        public void MembershipOpensAtTheGradeAndPages()
        {
            var lsm = Lobby();
            Call("LobbySystemManager.OpenPopup", "Membership", "false", "");
            Settle();
            var m = Get<Membership>();
            Assert.True(m.container.activeSelf);
            Assert.Equal("Bronze", m.lb_contents[0].text);
            Assert.Equal("TOTAL POINT", m.lb_titles[1].text);
            Assert.Equal("card_silver", m.sp_nextGrade.spriteName);
            Assert.Equal("0/1000", m.lb_percent.text);
            Assert.False(m.go_previousBt.activeSelf);
            Call("Membership.OnNextClick");
            Assert.Equal("Silver", m.lb_contents[0].text);
            Assert.Equal("card_silver", m.sp_bcImage.spriteName);
            Assert.True(m.go_previousBt.activeSelf);
            Call("Membership.OnPreviousClick");
            Assert.Equal("Bronze", m.lb_contents[0].text);
            Assert.False(lsm.go_loadingEffect.activeSelf);
        }
    }
}
