// The slot theme scenes "t22", "t23", "t26" and "t30", built as the t11-t14 ones (Scene_Theme.cs)
// with each theme's own parts: t22's wild-spin popup and veggie/chicken bonus (the share button on
// its result popup), t26's 9 reels in 3 groups, t30's bonus reels and start popup with its button.
using System.Linq;
using NewInGame;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        [Scene("t23")] static void T23() { Theme<SlotManager_t23, SlotController, SlotActCommon, CtrlPopup_t23>(23); }

        [Scene("t22")]
        static void T22()
        {
            SlotActCommon_t22 a = (SlotActCommon_t22)Theme<SlotManager_t22, SlotController_t22, SlotActCommon_t22>(22).actCommon;
            a.bounsGameVeggiesObject = Many<SlotSpineAni>("veggie", 20, a.transform);
            a.bounsGameReusltObject = Many<SlotSpineAni>("veggieOpen", 20, a.transform);
            a.veggiesPos = Many<Image>("basketPos", 20, a.transform).Select(i => i.transform).ToArray();
            a.chickenObject = Many<SlotSpineAni>("chicken", 5, a.transform);
            a.chickenResultObject = Many<SlotSpineAni>("egg", 5, a.transform);
            a.veggiesOpenTime = 5;
            a.resultCoinTime = 2;
            Views(a);
            a.shareFB.transform.SetParent(a.gameResultPopUp.transform, false);
            foreach (Component v in a.bounsGameVeggiesObject.Concat(a.bounsGameReusltObject).Concat(a.chickenObject).Concat(a.chickenResultObject)
                .Concat(new Component[] { a.wildSpinPopUp, a.bounsGameStartPopup, a.bounsGameTitle, a.gameResultPopUp, a.shareFB, a.szWildCoinTotal }))
                v.gameObject.SetActive(false);
            a.basketObject.SetActive(false);
        }

        [Scene("t26")]
        static void T26()
        {
            SlotManager m = Theme<SlotManager_t26, SlotController, SlotActCommon, SlotPopupController>(26, false, 3);
            // M1 is drawn per group: M10, M11, M12
            m.symbolPool = Pool(GameServer.Handlers_Slots.Machines[26].codes.SelectMany(k => k == "M1" ? new[] { "M10", "M11", "M12" } : new[] { k }));
        }

        [Scene("t30")]
        static void T30()
        {
            SlotActCommon_t30 a = (SlotActCommon_t30)Theme<SlotManager, SlotController, SlotActCommon_t30>(30).actCommon;
            a.bonusSpinSp = Many<SlotSpineAni>("bonusReel", 3, a.transform);
            Views(a);
            a.bonusSpinStartBtn.transform.SetParent(a.bonusSpinStartPopUp.transform, false);
            a.bonusSpinStartPopUp.gameObject.SetActive(false);
            a.bonusSpinStartBtn.SetActive(false);
        }
    }
}
