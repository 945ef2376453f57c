using UnityEngine;

/// <summary>The coin-gain effect of a game scene: made once per scene by INIT.</summary>
public class CoinUpEffectController : MonoSingleton<CoinUpEffectController>
{
	public static void INIT()
	{
		if (instance == null)
			new GameObject("CoinUpEffectController").AddComponent<CoinUpEffectController>();
	}
}
