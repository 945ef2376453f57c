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

	/// <summary>A new, hidden emotion (emoji) object of the id; the chat row shows and places it.</summary>
	public GameObject CreateEmotionObject(int id)
	{
		var obj = new GameObject("Emotion" + id);
		obj.AddComponent<UnityEngine.UI.Image>();
		obj.SetActive(false);
		return obj;
	}
}
