using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switches the UGUI buttons on and off together, e.g. while an NGUI alert is open.
/// </summary>
public class UguiNguiInteraction : Singleton<UguiNguiInteraction>
{
	/// <summary>Each button's state when they were switched off, given back when they are switched on.</summary>
	readonly Dictionary<Button, bool> before = new Dictionary<Button, bool>();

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
		{
			bool had;
			if (!value && !before.ContainsKey(button))
				before[button] = button.interactable;
			button.interactable = value && (!before.TryGetValue(button, out had) || had);
		}
		if (value)
			before.Clear();
	}
}
