using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switches the UGUI buttons on and off together, e.g. while an NGUI alert is open.
/// </summary>
public class UguiNguiInteraction : Singleton<UguiNguiInteraction>
{
	public void SetEnable_UguiButton(bool value)
	{
		foreach (var button in Object.FindObjectsOfType<Button>())
			button.interactable = value;
	}
}
