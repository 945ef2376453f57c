namespace ZALDAREX.Casino
{
	using UnityEngine;

	public static class ZALDAREXTools
	{
		/// <summary>
		/// Activates or hides the object; a missing object is skipped.
		/// </summary>
		public static void SetActive(GameObject go, bool value)
		{
			if (go != null)
				go.SetActive(value);
		}
	}
}
