// The slot theme scenes ("t11", "t13", ...), entered from the lobby (made first if missing): the
// manager, controller (with the spin button's spin and auto faces), act-common, sound and popup
// controllers, one reel per column with its cells and its (hidden) highlight and overlight, and the
// symbol pools from the server stand-in's table of the theme.
using System;
using System.Linq;
using System.Reflection;
using GameServer;
using NewInGame;
using UnityEngine;
using UnityEngine.UI;
using ZALDAREX.Casino;

namespace Host
{
    public static partial class Scenes
    {
        [Scene("t11")] static void T11() { Theme<SlotManager_t11, SlotController, SlotActCommon>(11); }
        [Scene("t13")] static void T13() { Theme<SlotManager_t13, SlotController_t13, SlotActCommon, CtrlPopup_t13>(13); }

        [Scene("t14")]
        static void T14()
        {
            SlotManager m = Theme<SlotManager_t14, SlotController_t14, SlotActCommon_t14, CtrlPopup_t14>(14);
            // the wild-spin art: entries 0-2 for symbols 3-5 during WS, 3-5 their normal art
            m.symbolPool_WX = Pool(m.symbolPool.Skip(3).Take(3).Select(s => s.key + "_W").Concat(m.symbolPool.Skip(3).Take(3).Select(s => s.key)));
            SlotActCommon_t14 a = (SlotActCommon_t14)m.actCommon;
            a.aniDice = Many<SlotSpineAni>("dice", m.resultSymbols.Length, a.transform);
            // the cards, their counts and the start button lie on the wild-spin back; the dice bonus
            // popups hold their start button, and result texts and share check
            Transform ws = a.stWsBack.transform;
            a.AniCard = Many<SlotSpineAni>("card", 4, ws);
            a.btnCard = Many<Button>("btnCard", 4, ws);
            a.AniCardEffect = Many<SlotSpineAni>("cardEffect", 4, ws);
            a.szWsCount = Many<Text>("wsCount", 4, ws);
            a.stBtn_WsStart.transform.SetParent(ws, false);
            a.stStartButton.transform.SetParent(a.aniPopupStart_BN.transform, false);
            a.szPopupResult_BN_TotalBet.transform.SetParent(a.aniPopupResult_BN.transform, false);
            a.szPopupResult_BN_CoinCount.transform.SetParent(a.aniPopupResult_BN.transform, false);
            a.shareFB.transform.SetParent(a.aniPopupResult_BN.transform, false);
            foreach (Component v in a.aniDice.Concat(a.AniCard).Concat(a.AniCardEffect).Concat<Component>(a.szWsCount).Concat(new Component[] { a.aniPopupStart_BN, a.aniPopupResult_BN }))
                v.gameObject.SetActive(false);
            foreach (GameObject g in new[] { a.stWsBack, a.stBack_BN, a.stStartButton, a.stBtn_WsStart })
                g.SetActive(false);
        }

        [Scene("t12")]
        static void T12()
        {
            SlotManager_t12 m = (SlotManager_t12)Theme<SlotManager_t12, SlotController_t12, SlotActCommon_t12, CtrlPopup_t12>(12);
            m.ctrl12 = (SlotController_t12)m.ctrl;
            m.actCommon12 = (SlotActCommon_t12)m.actCommon;
            m.symbolPool = Pool(Handlers_Slots.Machines[12].codes.Concat(Handlers_Slots.SubCodes12));
            // spinning reels show the blurred art; enabled buttons are opaque, disabled ones dimmed
            m.useBlurSymbol = true;
            m.ctrl12.buttonTrueColor = Color.white;
            m.ctrl12.buttonFalseColor = new Color(1, 1, 1, 0.5f);
            // the wheel: three sub reels of three cells
            m.actCommon12.subReels = Many<SlotReel>("subReel", 3, m.actCommon12.transform);
            m.actCommon12.subResultSymbols = new Image[9];
            for (int x = 0; x < 3; x++)
            {
                m.actCommon12.subReels[x].mgr = m;
                m.actCommon12.subReels[x].reelNo = x;
                for (int y = 0; y < 3; y++)
                    m.actCommon12.subResultSymbols[3 * x + y] = Make<Image>("cell " + y, m.actCommon12.subReels[x].transform);
            }
        }

        [Scene("t15")]
        static void T15()
        {
            SlotManager m = Theme<SlotManager, SlotController, SlotActCommon_t15, CtrlPopup_t15>(15);
            CtrlPopup_t15 p = (CtrlPopup_t15)m.ctrl_pop;
            p.actCommon15 = (SlotActCommon_t15)m.actCommon;
            p.jackpotResultPopup = Many<SlotSpineAni>("jackpotResult", 2, p.transform);
        }

        [Scene("t24")] static void T24() { Theme<SlotManager, SlotController, SlotActCommon, CtrlPopup_t24>(24); }
        [Scene("t27")] static void T27() { Theme<SlotManager, SlotController, SlotActCommon, CtrlPopup_t27>(27); }

        static SlotManager Theme<M, C, A>(int mt) where M : SlotManager where C : SlotController where A : SlotActCommon
        {
            return Theme<M, C, A, SlotPopupController>(mt, false);
        }

        /// <summary>A machine of m_type mt; withPop: the theme's popup controller is set as ctrl_pop; groups: the matrix rows stack that many groups of reels.</summary>
        static SlotManager Theme<M, C, A, P>(int mt, bool withPop = true, int groups = 1) where M : SlotManager where C : SlotController where A : SlotActCommon where P : SlotPopupController
        {
            Lobby();
            var (codes, rows, cols) = Handlers_Slots.Machines[mt];
            rows /= groups;
            cols *= groups;
            Transform root = new GameObject("Slot t" + mt).transform;
            M mgr = Make<M>("SlotManager", root);
            mgr.Dev_m_Type = mt;
            mgr.reelSetSize = new Vector2Int(cols, rows);
            mgr.symbolPool = Pool(codes);
            mgr.symbolPool_WX = new SlotSymbol[0];
            mgr.ctrl = Make<C>("SlotController", root, c => c.mgr = mgr);
            mgr.ctrl.spinSprite_Spin = Art("spinSprite_Spin");
            mgr.ctrl.spinSprite_Auto = Art("spinSprite_Auto");
            mgr.actCommon = Make<A>("SlotActCommon", root, a => a.mgr = mgr);
            mgr.ctrl_sound = Make<SlotSoundController>("Sound", root);
            if (withPop)
                mgr.ctrl_pop = Make<P>("CtrlPopup", root);
            mgr.reels = Many<SlotReel>("reel", cols, root);
            mgr.resultSymbols = new Image[cols * rows];
            for (int x = 0; x < cols; x++)
            {
                mgr.reels[x].mgr = mgr;
                mgr.reels[x].reelNo = x;
                for (int y = 0; y < rows; y++)
                    mgr.resultSymbols[rows * x + y] = Make<Image>("cell " + y, mgr.reels[x].transform);
            }
            SlotActCommon act = mgr.actCommon;
            act.winBox = Many<Image>("winBox", cols * rows, act.transform).Select(i => i.gameObject).ToArray();
            act.aniBox = Many<SlotSpineAni>("aniBox", cols * rows, act.transform);
            act.reelHighlight = mgr.reels.Select(r => Many<Transform>(r.transform, "reelHighlight", 1)[0].gameObject).ToArray();
            act.reelOverlight = mgr.reels.Select(r => Many<Transform>(r.transform, "reelOverlight", 1)[0].gameObject).ToArray();
            foreach (GameObject g in act.winBox.Concat(act.aniBox.Select(a => a.gameObject)).Concat(act.reelHighlight).Concat(act.reelOverlight))
                g.SetActive(false);
            Views(act);
            Views(mgr.ctrl);
            mgr.ctrl.popup_ThemeInfo.gameObject.SetActive(false);
            return mgr;
        }

        static SlotSymbol[] Pool(System.Collections.Generic.IEnumerable<string> keys)
        {
            return keys.Select(k => new SlotSymbol { key = k, sprite_normal = Art(k), sprite_blur = Art(k + "_blur") }).ToArray();
        }

        static Sprite Art(string name)
        {
            return Sprite.Create(new Texture2D(2, 2) { name = name }, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
        }

        static T[] Many<T>(string name, int n, Transform parent) where T : Component
        {
            return Enumerable.Range(0, n).Select(i => Make<T>(name + " " + i, parent)).ToArray();
        }

        /// <summary>The machine's own view parts (spine animations, share checks, pages, pay lines) left unset get a child each.</summary>
        static void Views(Component c)
        {
            Type[] views = { typeof(SlotSpineAni), typeof(ShareCheck), typeof(ThemeInfoPopUp), typeof(SlotPayLine) };
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (views.Contains(f.FieldType) && f.GetValue(c) as Component == null)
                    f.SetValue(c, typeof(Scenes).GetMethod("Make").MakeGenericMethod(f.FieldType).Invoke(null, new object[] { f.Name, c.transform, null }));
        }
    }
}
