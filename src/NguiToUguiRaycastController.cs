/*
 * Keeps one UI object whose child Images are all hidden when it starts and can be shown or hidden
 * again by child name. INIT builds that object from a prefab in Resources, and only when no
 * instance exists yet.
 */
using UnityEngine;
using System.Timers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using Facebook.Unity;


public class NguiToUguiRaycastController : MonoSingleton<NguiToUguiRaycastController>
{
    private Transform _transform;

    override public void Awake()
    {
        base.Awake();
        // Caches the transform for later child lookups; Awake runs before Start, so Start can use
        // it.
        _transform = this.transform;
    }
    // Use this for initialization
    void Start()
    {
        // This includes any Image on this object itself, and by default skips children that are
        // already inactive.
        var colliders = _transform.GetComponentsInChildren<UnityEngine.UI.Image>();
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].gameObject.SetActive(false);
        }
        
    }

    void _SetEnable_Collider(string name, bool b)
    {
        Debug.Log("## _SetEnable_Collider = " + name);
        // Looks up only direct children by name; an unknown name changes nothing.
        var node = _transform.FindChild(name);
        if (node == null)
        {
            return;
        }
        node.gameObject.SetActive(b);
    }
    static public void SetEnable_Collider(string name, bool b)
    {
    }

    static public void INIT()
    {
        // Returning early keeps a second copy of the prefab from being created.
        if (instance != null)
        {
            return;
        }
        GameObject prefab = Resources.Load<GameObject>("Prefabs/Prefab_NGUI_to_UGUI_RaycastControl");
        var obj = GameObject.Instantiate(prefab);

        var trans = obj.transform;
        trans.localScale = Vector3.one;
        trans.localPosition  = Vector3.zero;
        obj.name = "NGUI_to_UGUI_RaycastControl";

    }
}
