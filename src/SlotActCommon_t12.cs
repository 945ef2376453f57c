using System.Collections;
using NewInGame;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The step machine of theme 12: its bonus wheel (WS) spins the sub reels, which stop on the
/// reply's matrix into subResultSymbols; the spin buttons come back when a spin has ended.
/// </summary>
public class SlotActCommon_t12 : SlotActCommon
{
	public SlotReel[] subReels;
	/// <summary>The sub reels' cells, laid out as resultSymbols.</summary>
	public Image[] subResultSymbols;

	/// <summary>Once the main reels have stopped (with or without effect entries), the sub reels still spinning stop.</summary>
	public override IEnumerator OnStep_Init_Result_AllPayLines()
	{
		foreach (SlotReel r in subReels)
			if (r.isSpin)
			{
				r.SnapTween();
				mgr.ctrl_sound.Play(SoundCtrlType.spin_snap);
				yield return new WaitForSeconds(Sec(mgr._NextStopDelay));
			}
		yield return StartCoroutine(base.OnStep_Init_Result_AllPayLines());
	}

	public override IEnumerator OnStep_PopUp()
	{
		yield return StartCoroutine(base.OnStep_PopUp());
		((SlotController_t12)mgr.ctrl).SetActiveButton_Spin(true);
	}

	/// <summary>A reply that ends the spin at once (an error) stops the sub reels and gives the buttons back too.</summary>
	public override void Set_ResSpinData(object m)
	{
		base.Set_ResSpinData(m);
		if (GetStep == StepActionType.Ready)
		{
			foreach (SlotReel r in subReels)
				if (r.isSpin)
					r.SnapTween();
			((SlotController_t12)mgr.ctrl).SetActiveButton_Spin(true);
		}
	}
}
