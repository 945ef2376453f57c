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

		/// <summary>
		/// The number in a shown amount such as "$ 1,234" (1234); no digits give 0.
		/// </summary>
		public static long ConverStringToLong(string text)
		{
			long value = 0;
			foreach (char c in text ?? "")
				if (char.IsDigit(c))
					value = value * 10 + (c - '0');
			return value;
		}
	}
}
