/*
 * Fits the orthographic camera to the screen aspect on start and on each enable, even in the
 * editor; on screens wider than 16:9 it grows the size and narrows a centered viewport.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraWideController : MonoBehaviour {

	Camera _camera;
	public float offsetSize = 0.7f;
	public float offsetRect = 0.52f;

	void Awake () {
		_camera = GetComponent<Camera>();
	}

	void Start () {
		CalculateScreen();
	}

	void OnEnable()
	{
		CalculateScreen();
	}

	void CalculateScreen()
	{
		float defaultRation = 16.0f / 9.0f;
		float ration = (float)Screen.width / (float)Screen.height;

		if(ration > defaultRation)
		{
			// At 2:1 the excess is about 0.222, giving size about 1.156 and a viewport starting at
			// x about 0.058 and about 0.884 wide.
			float sizeWidh = (ration - defaultRation) * offsetSize;
			float sizeSafe = (ration - defaultRation) * offsetRect;

			_camera.orthographicSize = (1f) + sizeWidh;
			_camera.rect = new Rect((sizeSafe/2), 0, 1 - sizeSafe, 1);
		}
		else
		{
			_camera.orthographicSize = 1f;
			_camera.rect = new Rect(0, 0, 1, 1);
		}
	}
}
