using UnityEngine;

/// <summary>
/// A button message that hands its two numbers (the list index and the slot index) to the
/// target's method.
/// </summary>
public class MyButtonMessage : UIButtonMessage
{
	public int[] intArrayParamater = new int[2];

	public override void OnClick()
	{
		if (!string.IsNullOrEmpty(functionName))
			(target != null ? target : gameObject).SendMessage(functionName, intArrayParamater);
	}
}
