using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switches the UGUI buttons on and off together, e.g. while an NGUI alert is open.
/// </summary>
public class UguiNguiInteraction : Singleton<UguiNguiInteraction>
{
	/// <summary>
	/// On entering a theme its UGUI buttons take the input.
	/// </summary>
	public void Init()
	{
		SetEnable_UguiButton(true);
	}

	public void SetEnable_UguiButton(bool value)
	{
		foreach (var button in Object.FindObjectsOfType<Button>())
			button.interactable = value;
	}
}
