using UnityEngine;

/// <summary>
/// One live instance per type, reachable through instance (null while none exists). A persistent
/// one survives scene loads.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	public static T instance;

	public bool isPersistant = false;

	public virtual void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = (T)this;
		if (isPersistant)
			DontDestroyOnLoad(gameObject);
	}
}
