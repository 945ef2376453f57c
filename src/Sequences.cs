/*
 * Builds a DOTween sequence that moves, rotates and flattens the target.
 */
using DG.Tweening;
using UnityEngine;

public class Sequences : MonoBehaviour
{

	public Transform target;

	// Use this for initialization
	void Start()
	{
		Sequence sequence = DOTween.Sequence();
		
		sequence.Append(target.DOMoveY(2, 1f));
		sequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));
		
		sequence.Append(target.DOScaleY(0.2f, 1));
		
		// Duration() is 2 here, so the X move spans both steps.
		sequence.Insert(0, target.DOMoveX(4, sequence.Duration()).SetRelative());
		
		sequence.SetLoops(4, LoopType.Yoyo);
	}
}
