namespace ZALDAREX.Casino
{
	using UnityEngine;

	/// <summary>
	/// The shop popup; OnDiamondsClick shows its diamond page.
	/// </summary>
	public class Shop : MonoBehaviour
	{
		public GameObject go_diamonds;

		public void OnDiamondsClick()
		{
			ZALDAREXTools.SetActive(go_diamonds, true);
		}
	}
}
