using System.Collections;
using UnityEngine;

/// <summary>
/// The screen cover between scenes: alpha 1 hides the scene, 0 shows it.
/// </summary>
public class SceneFadeInOutController : MonoBehaviour
{
	public float duration = 0.5f;
	public float alpha = 1f;

	private static SceneFadeInOutController _instance;

	public static SceneFadeInOutController Instance
	{
		get
		{
			if (_instance == null)
			{
				var obj = new GameObject("SceneFadeInOutController");
				DontDestroyOnLoad(obj);
				_instance = obj.AddComponent<SceneFadeInOutController>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Lifts the cover over duration seconds.
	/// </summary>
	public void FadeOut()
	{
		StopAllCoroutines();
		StartCoroutine(Fade(0f));
	}

	IEnumerator Fade(float to)
	{
		float from = alpha;
		for (float t = 0; t < duration; t += Time.deltaTime)
		{
			alpha = Mathf.Lerp(from, to, t / duration);
			yield return null;
		}
		alpha = to;
	}
}
