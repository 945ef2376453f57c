/*
 * Slot popup controller whose close request does nothing for any popup state.
 */
using UnityEngine;
using NewInGame;
using TutorialScenes;
using kr.co.brisavik.slotgame.base_;


public class CtrlPopup_t24 : SlotPopupController {

	public override void ClosePopup(POPUP_STATE _ui) {
	}
}
