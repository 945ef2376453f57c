using UnityEngine;

/// <summary>
/// The quit-confirm popup the back key opens: quit the game or stay.
/// </summary>
public class ExitGameController : MonoBehaviour
{
	public static void Show()
	{
		if (FindObjectOfType<ExitGameController>() != null)
			return;
		var obj = new GameObject("ExitGameController");
		var root = FindObjectOfType<UIRoot>();
		if (root != null)
			obj.transform.SetParent(root.transform, false);
		obj.AddComponent<ExitGameController>();
	}

	public void OnClick_Quit()
	{
		Application.Quit();
	}

	public void OnClick_Cancel()
	{
		Destroy(gameObject);
	}
}
