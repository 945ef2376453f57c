/*
 * MonoBehaviour that exposes a ScrollRect to the inspector; its Start body is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyScrollController : MonoBehaviour {

	public ScrollRect scrollRect;

	void Start () {
	
	}
}
