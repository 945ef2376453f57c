using UnityEngine;

/// <summary>
/// The theme scene's gift store, on the object that hosts it.
/// </summary>
public class GiftStoreController : MonoBehaviour
{
	public static void ATTACH(MonoBehaviour host)
	{
		if (host.GetComponent<GiftStoreController>() == null)
			host.gameObject.AddComponent<GiftStoreController>();
	}
}
