// "4 Lobby": the lobby manager with its header and one object per popup, each popup holding the
// component the scene gives it, hidden until opened.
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
            if (LobbySoundManager.instance == null)
                Make<LobbySoundManager>("LobbySoundManager");
            if (FacebookManager.instance == null)
                Make<FacebookManager>("FacebookManager");
            if (TimerManager.instance == null)
                Make<TimerManager>("TimerManager");
            if (LobbySystemManager.instance != null)
                return;
            LobbySystemManager.Popups p = Make<LobbySystemManager>("LobbySystemManager").popupManager.myPopups;
            foreach (var f in typeof(LobbySystemManager.Popups).GetFields())
                ((GameObject)f.GetValue(p)).SetActive(false);
            Popup<Welcome>(p.welcome);
            Popup<SalesPopup>(p.sales_popup);
            Popup<GiftBox>(p.giftbox);
            Popup<Shop>(p.shop);
            Popup<PurchaseConfirm>(p.purchaseconfirm);
            Popup<PurchaseFailed>(p.purchasefailed);
            Popup<RewardCollect>(p.rewardcollect);
            Popup<MergeNotification>(p.mergenoti);
            Popup<MergeCompare>(p.mergecompare);
            Membership m = Popup<Membership>(p.membership);
            m.lb_titles = Many<UILabel>(p.membership, "lb_titles", 6);
            m.lb_contents = Many<UILabel>(p.membership, "lb_contents", 6);
            Popup<RouletteShop>(p.rouletteshop);
            Roulette r = Popup<Roulette>(p.roulette);
            r.myGameObjects.knifeBGs = Many<UISprite>(p.roulette, "knifeBG", 3).Select(t => t.gameObject).ToArray();
            r.mini_game.bt_holes = Many<UIButton>(p.roulette, "bt_hole", GameServer.Handlers_Bonus.Holes);
            foreach (UIButton b in r.mini_game.bt_holes)
                b.gameObject.AddComponent<BoxCollider>();
            r.mini_game.spine_knives = Many<SkeletonAnimation>(p.roulette, "spine_knife", GameServer.Handlers_Bonus.Holes);
            r.mini_game.spine_holeLights = Many<SkeletonAnimation>(p.roulette, "spine_holeLight", GameServer.Handlers_Bonus.Holes);
            Lotto l = Popup<Lotto>(p.lotto);
            l.myLabels.item_prices = Many<UILabel>(p.lotto, "item_price", 3);
            l.myLabels.item_tickectsQuantity = Many<UILabel>(p.lotto, "item_tickets", 3);
            l.myGameObjects.j_badge1 = Many<UISprite>(p.lotto, "j_badge1_", 3).Select(t => t.gameObject).ToArray();
            l.myGameObjects.j_badge2 = Many<UISprite>(p.lotto, "j_badge2_", 3).Select(t => t.gameObject).ToArray();
            l.myGameObjects.j_badge3 = Many<UISprite>(p.lotto, "j_badge3_", 3).Select(t => t.gameObject).ToArray();
            l.myGameObjects.bt_spin.AddComponent<BoxCollider>();
            l.myGameObjects.bt_spin.AddComponent<UIButton>();
            Popup<Lotto_JackpotPopup>(p.lotto_jackpot).lotto = l;
            FriendsPopups(p.sendgiftstofriends.transform.parent);
        }

        static T Popup<T>(GameObject go) where T : Component
        {
            T c = go.AddComponent<T>();
            Engine.Wire(go);
            return c;
        }

        static T[] Many<T>(GameObject parent, string name, int count) where T : Component
        {
            T[] items = new T[count];
            for (int i = 0; i < count; i++)
                items[i] = Make<T>(name + i, parent.transform);
            return items;
        }
    }
}
