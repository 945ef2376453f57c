using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;

/// <summary>
/// Both cubes follow the same endless yoyo, one through the shortcut form and one through the
/// generic getter/setter form.
/// </summary>
public class Basics : MonoBehaviour
{
	public Transform cubeA;
	public Transform cubeB;

	void Start()
	{
		// Init must run before the first tween is created for these settings to apply.
		DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

		// Simplified tween
		cubeA.DOMove(new Vector3(-2, 2, 0), 1f).SetRelative().SetLoops(-1, LoopType.Yoyo);

		// Complex tween (same as above with creation form)
		DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1)
			.SetRelative()
			.SetLoops(-1, LoopType.Yoyo);
	}
}
