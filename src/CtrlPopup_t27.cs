/*
 * Popup closing is overridden to do nothing; its only case, GAME_1, just breaks.
 */
using UnityEngine;
using NewInGame;

#region CtrlPopup_t[0]
public class CtrlPopup_t27 : SlotPopupController_CommonUI
{
	public override void ClosePopup(POPUP_STATE _ui)
	{
		switch (_ui)
		{
			case POPUP_STATE.GAME_1:
				break;
		}
	}
}
#endregion
