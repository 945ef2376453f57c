using UnityEngine;

/// <summary>
/// The theme scene's social panel (the players at the table), on the object that hosts it.
/// </summary>
public class SocialMainController : MonoBehaviour
{
	public static void ATTACH(MonoBehaviour host)
	{
		if (host.GetComponent<SocialMainController>() == null)
			host.gameObject.AddComponent<SocialMainController>();
	}
}
