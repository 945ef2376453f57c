namespace NewInGame
{
	using UnityEngine;

	/// <summary>The theme's pay-table pages; it opens on the first.</summary>
	public class ThemeInfoPopUp : MonoBehaviour
	{
		public GameObject[] pages;

		public void OnOpenFirstPage()
		{
			for (int i = 0; i < pages.Length; i++)
				pages[i].SetActive(i == 0);
		}
	}
}
