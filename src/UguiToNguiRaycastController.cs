using UnityEngine;

/// <summary>
/// Keeps UGUI clicks from reaching the NGUI objects behind them; made once per run.
/// </summary>
public class UguiToNguiRaycastController : MonoSingleton<UguiToNguiRaycastController>
{
	public static void INIT()
	{
		if (instance != null)
			return;
		new GameObject("UGUI_to_NGUI_RaycastControl").AddComponent<UguiToNguiRaycastController>();
	}
}
