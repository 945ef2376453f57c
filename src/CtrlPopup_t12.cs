/*
 * Popup controller for this theme whose ClosePopup override has an empty body, ignoring every
 * state.
 */
using UnityEngine;
using NewSeasonSlot.comm;
using DG.Tweening;

public class CtrlPopup_t12 : NewInGame.SlotPopupController
{		
	public override void ClosePopup( NewInGame.POPUP_STATE _ui )
	{
	}
}
