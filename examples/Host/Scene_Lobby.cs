// "4 Lobby": the lobby manager with its header and one object per popup, each popup holding the
// component the scene gives it, hidden until opened (as are the loading effect, the inbox alarm and the
// Vegas win card); the notice bar (kept into the games) and the in-game notices.
using System.Linq;
using Spine.Unity;
using UnityEngine;
using ZALDAREX.Casino;

namespace Host
{
    public static partial class Scenes
    {
        [Scene("4 Lobby")]
        static void Lobby()
        {
            Persistent();
            // Each shared manager is made only when its instance is missing, so entering again, or
            // a theme or video poker scene calling this first, adds no duplicate.
            if (LobbySoundManager.instance == null)
                Make<LobbySoundManager>("LobbySoundManager");
            if (FacebookManager.instance == null)
                Make<FacebookManager>("FacebookManager");
            if (TimerManager.instance == null)
                Make<TimerManager>("TimerManager");
            if (NoticeScrollController.instance == null)
                Make<NoticeScrollController>("NoticeScroll", null, n => n.isPersistant = true);
            if (GameNotificationController.instance == null)
                Make<GameNotificationController>("GameNotification");
            // The lobby itself is built once; later calls stop here and reuse the existing header
            // and popups.
            if (LobbySystemManager.instance != null)
                return;
            LobbySystemManager lsm = Make<LobbySystemManager>("LobbySystemManager");
            LobbySystemManager.Popups p = lsm.popupManager.myPopups;
            // Every public field of Popups is read as a GameObject and hidden, so each must hold a
            // made object at this point, and a field of another type would fail the cast.
            foreach (var f in typeof(LobbySystemManager.Popups).GetFields())
                ((GameObject)f.GetValue(p)).SetActive(false);
            foreach (GameObject g in new[] { lsm.go_loadingEffect, lsm.go_inboxAlarm, lsm.lb_vegasWinCard.gameObject })
                g.SetActive(false);
            Popup<Welcome>(p.welcome);
            Popup<SalesPopup>(p.sales_popup);
            Popup<GiftBox>(p.giftbox);
            Popup<Shop>(p.shop).go_diamonds.SetActive(false);
            Popup<PurchaseConfirm>(p.purchaseconfirm);
            Popup<PurchaseFailed>(p.purchasefailed);
            Popup<RewardCollect>(p.rewardcollect);
            Popup<MergeNotification>(p.mergenoti);
            Popup<MergeCompare>(p.mergecompare);
            Membership m = Popup<Membership>(p.membership);
            // This Many overload names children with a space and an index, from "lb_titles 0" to
            // "lb_titles 5".
            m.lb_titles = Many<UILabel>("lb_titles", 6, p.membership.transform);
            m.lb_contents = Many<UILabel>("lb_contents", 6, p.membership.transform);
            Popup<RouletteShop>(p.rouletteshop);
            Roulette r = Popup<Roulette>(p.roulette);
            r.myGameObjects.knifeBGs = Many<UISprite>("knifeBG", 3, p.roulette.transform).Select(t => t.gameObject).ToArray();
            // Hole buttons, knives and hole lights all take their count from
            // GameServer.Handlers_Bonus.Holes, so the three arrays line up by index.
            r.mini_game.bt_holes = Many<UIButton>("bt_hole", GameServer.Handlers_Bonus.Holes, p.roulette.transform);
            foreach (UIButton b in r.mini_game.bt_holes)
                b.gameObject.AddComponent<BoxCollider>();
            r.mini_game.spine_knives = Many<SkeletonAnimation>("spine_knife", GameServer.Handlers_Bonus.Holes, p.roulette.transform);
            r.mini_game.spine_holeLights = Many<SkeletonAnimation>("spine_holeLight", GameServer.Handlers_Bonus.Holes, p.roulette.transform);
            Lotto l = Popup<Lotto>(p.lotto);
            l.myLabels.item_prices = Many<UILabel>("item_price", 3, p.lotto.transform);
            l.myLabels.item_tickectsQuantity = Many<UILabel>("item_tickets", 3, p.lotto.transform);
            l.myGameObjects.j_badge1 = Many<UISprite>("j_badge1", 3, p.lotto.transform).Select(t => t.gameObject).ToArray();
            l.myGameObjects.j_badge2 = Many<UISprite>("j_badge2", 3, p.lotto.transform).Select(t => t.gameObject).ToArray();
            l.myGameObjects.j_badge3 = Many<UISprite>("j_badge3", 3, p.lotto.transform).Select(t => t.gameObject).ToArray();
            // bt_spin is a GameObject field, so the collider and UIButton are added to it
            // directly.
            l.myGameObjects.bt_spin.AddComponent<BoxCollider>();
            l.myGameObjects.bt_spin.AddComponent<UIButton>();
            // The jackpot popup is pointed at the Lotto component made just above.
            Popup<Lotto_JackpotPopup>(p.lotto_jackpot).lotto = l;
            // The friends popups go under the parent of the gift-sending popup, as its siblings.
            FriendsPopups(p.sendgiftstofriends.transform.parent);
        }

        /// <summary>
        /// Adds T to a popup object that already exists, passes that object to Engine.Wire once the
        /// component is on it, and returns the component so the caller can fill its arrays.
        /// </summary>
        static T Popup<T>(GameObject go) where T : Component
        {
            T c = go.AddComponent<T>();
            Engine.Wire(go);
            return c;
        }
    }
}
