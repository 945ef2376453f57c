using UnityEngine;

/// <summary>
/// The theme scene's chat, made once under the object that hosts it.
/// </summary>
public class ChatMainController : MonoSingleton<ChatMainController>
{
	public static void CREATE(MonoBehaviour host)
	{
		if (instance != null)
			return;
		var obj = new GameObject("ChatMainController");
		obj.transform.SetParent(host.transform, false);
		obj.AddComponent<ChatMainController>();
	}
}
