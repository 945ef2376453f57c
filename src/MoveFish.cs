/*
 * Moves decorative fish images along random paths. Start sizes the per-fish arrays and launches a
 * coroutine that, every two seconds, picks a random fish. If that fish is idle, the coroutine
 * builds a path, fades the fish in and tweens it along the path. Each finished tween calls
 * CheckMoveEnd, which fades out completed fish and marks them idle so they can be picked again.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoveFish : MonoBehaviour {

	[System.Serializable]
	public struct FishPointInfo
	{
		public Transform[] point;
	}
	public List<FishPointInfo> fishPoint;

	public Sprite[] fishSprite;
	public Image[] fishImage;

	/// <summary>
	/// Indexed like fishImage; true while that fish has a path tween running, so it is not given a
	/// second one.
	/// </summary>
	bool[] isFishMove;
	Tweener[] tweenr;

	private void Start()
	{
		isFishMove = new bool[fishImage.Length];
		tweenr = new Tweener[fishImage.Length];


		for (int i = 0; i < isFishMove.Length; i++)
			isFishMove[i] = false;

		StartCoroutine(FishMoveStart());
	}

	IEnumerator FishMoveStart()
	{
		yield return new WaitForSeconds(2);

		int rand = Random.Range(0, fishImage.Length);

		if (!isFishMove[rand])
		{
			isFishMove[rand] = true;
			int way = Random.Range(0, 2);
			Vector3[] path = CreatePath(way, fishImage[rand]);
			tweenr[rand] = fishImage[rand].transform.DOLocalPath(path, Random.Range(15.0f, 20.0f), PathType.Linear, PathMode.TopDown2D, 10);
			tweenr[rand].OnComplete(CheckMoveEnd);
		}

		yield return new WaitForSeconds(2);

		rand = Random.Range(0, fishImage.Length);

		if (!isFishMove[rand])
		{
			isFishMove[rand] = true;
			int way = Random.Range(0, 2);
			Vector3[] path = CreatePath(way, fishImage[rand]);
			tweenr[rand] = fishImage[rand].transform.DOLocalPath(path, Random.Range(15.0f, 20.0f), PathType.Linear, PathMode.TopDown2D, 10);
			tweenr[rand].OnComplete(CheckMoveEnd);
		}

		// Starts a fresh copy of this coroutine, so the two-draw cycle repeats for as long as the
		// object runs. A draw that lands on a busy fish is skipped.
		StartCoroutine(FishMoveStart());
	}

	void CheckMoveEnd()
	{
		// Any tween's completion triggers this, so it scans every fish rather than knowing which
		// one finished.
		for (int i = 0; i < tweenr.Length; i++)
		{
			if (tweenr[i] != null && tweenr[i].IsComplete())
			{
				fishImage[i].DOFade(0, 1);
				isFishMove[i] = false;
			}
		}
	}

	Vector3[] CreatePath(int way, Image _fishImage)
	{
		// Point index i is read from whichever list is drawn, so every fishPoint list needs at
		// least as many points as fishPoint[0].
		Vector3[] path = new Vector3[fishPoint[0].point.Length];

		// Way 0 walks points first to last and way 1 last to first. With four lists, drawing list
		// 2 limits the next draw to lists 1 to 3, and drawing list 0 limits it to lists 0 and 1.
		if (way == 0)
		{
			int min = 0;
			int max = fishPoint.Count;
			for (int i = 0; i < path.Length; i++)
			{
				int rand = Random.Range(min, max);
				path[i] = fishPoint[rand].point[i].localPosition;
				// The next point comes from a neighbouring path list; max is an exclusive bound, so
				// it is clamped to Count and the last list stays reachable.
				min = rand - 1;
				max = rand + 2;
				if (min < 0)
					min = 0;
				if (max >= fishPoint.Count)
					max = fishPoint.Count;
			}
			_fishImage.rectTransform.localRotation = new Quaternion(0, 180, 0, _fishImage.rectTransform.localRotation.w);
		}
		else
		{
			int min = 0;
			int max = fishPoint.Count;
			int j = 0;
			for (int i = path.Length - 1; i >= 0; i--)
			{
				int rand = Random.Range(min, max);
				path[j++] = fishPoint[rand].point[i].localPosition;
				min = rand - 1;
				max = rand + 2;
				if (min < 0)
					min = 0;
				if (max >= fishPoint.Count)
					max = fishPoint.Count;
			}
			_fishImage.rectTransform.localRotation = new Quaternion(0, 0, 0, _fishImage.rectTransform.localRotation.w);
		}
		// The fish is placed at the path start before it fades in, so it does not show at its
		// previous end point.
		_fishImage.rectTransform.localPosition = path[0];

		_fishImage.DOFade(1, 1);

		_fishImage.sprite = fishSprite[Random.Range(0, fishSprite.Length)];
		_fishImage.SetNativeSize();

		return path;
	}
}
