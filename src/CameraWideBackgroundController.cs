/*
 * Keeps one persistent instance. After every scene load it paints each camera that renders the
 * Slot layer black and adds CameraWideController to the other cameras.
 */
using Game.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraWideBackgroundController : MonoBehaviour
{
    private static CameraWideBackgroundController _instance = null;
 
    void Awake()
    {
        // Later copies destroy themselves, so the scene-load handler is registered only once.
        if(_instance != null)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;

        DontDestroyOnLoad(gameObject);

        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }
 
    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        var layerMask = LayerMask.GetMask("Slot");
        var cameras = FindObjectsOfType<Camera>();
        for (int i = 0; i < cameras.Length; i++)
        {
            // CameraWideControllerコンポーネントがついてるカメラはスルー
            if(cameras[i].gameObject.GetComponent<CameraWideController>() != null) continue;

            // A non-zero mask intersection means the camera renders Slot.
            if((cameras[i].cullingMask & layerMask) != 0)
            {
                cameras[i].backgroundColor = Color.black;
            }
            else
            {
                cameras[i].gameObject.AddComponent<CameraWideController>();
            }
        }
    }
}
