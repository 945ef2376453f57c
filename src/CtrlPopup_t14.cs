/*
 * Overrides ClosePopup with an empty body, so closing a popup through this controller has no
 * effect.
 */
using UnityEngine;
using NewInGame;

public class CtrlPopup_t14 : SlotPopupController
{
    public override void ClosePopup(POPUP_STATE _ui)
    {
    }
}
