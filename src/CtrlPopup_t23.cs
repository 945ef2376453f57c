/*
 * Slot popup controller whose ClosePopup override deliberately does nothing for any state.
 */
using NewInGame;
using UnityEngine;


public class CtrlPopup_t23 : SlotPopupController
{
    public override void ClosePopup(POPUP_STATE _ui)
    {
    }
}
