using UnityEngine;

/// <summary>
/// A plain (non-component) singleton, created on first use.
/// </summary>
public class Singleton<T> where T : Singleton<T>, new()
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
				_instance = new T();
			return _instance;
		}
	}

	protected static void Destroy(Object obj)
	{
		Object.Destroy(obj);
	}
}
