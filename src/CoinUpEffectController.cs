using UnityEngine;

/// <summary>
/// The coin gain effect of a game scene: INIT gives the scene one.
/// </summary>
public class CoinUpEffectController : MonoBehaviour
{
	public static CoinUpEffectController instance;

	public static void INIT()
	{
		if (instance == null)
			instance = new GameObject("CoinUpEffectController").AddComponent<CoinUpEffectController>();
	}
}
