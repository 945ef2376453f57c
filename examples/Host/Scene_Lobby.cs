// "4 Lobby": the lobby manager with its header and one object per popup, each popup holding the
// component the scene gives it, hidden until opened.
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
            Membership m = Popup<Membership>(p.membership);
            m.lb_titles = Labels(p.membership, "lb_titles", 6);
            m.lb_contents = Labels(p.membership, "lb_contents", 6);
        }

        static T Popup<T>(GameObject go) where T : Component
        {
            T c = go.AddComponent<T>();
            Engine.Wire(go);
            return c;
        }

        static UILabel[] Labels(GameObject parent, string name, int count)
        {
            UILabel[] labels = new UILabel[count];
            for (int i = 0; i < count; i++)
                labels[i] = Make<UILabel>(name + i, parent.transform);
            return labels;
        }
    }
}
