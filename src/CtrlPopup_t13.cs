/*
 * Popup controller whose close override is empty, so ClosePopup does nothing.
 */
using UnityEngine;
using NewInGame;

public class CtrlPopup_t13 : SlotPopupController {

	public override void ClosePopup(POPUP_STATE _ui) {
	}
}
