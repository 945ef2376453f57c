namespace ZALDAREX.Casino
{
	using System;
	using UnityEngine;

	public class LobbySystemManager : MonoSingleton<LobbySystemManager>
	{
		[Serializable]
		public class Popups
		{
			public GameObject sales_popup;
		}

		[Serializable]
		public class PopupManager
		{
			public Popups myPopups;
		}

		/// <summary>
		/// Set when the login scene is reloaded: the lobby then goes instead of living on.
		/// </summary>
		public bool destroyOnLoad;
		public PopupManager popupManager;

		public int GetActivePopupCounts()
		{
			int count = 0;
			foreach (var f in typeof(Popups).GetFields())
			{
				GameObject go = (GameObject)f.GetValue(popupManager.myPopups);
				if (go != null && go.activeSelf)
					count++;
			}
			return count;
		}

		/// <summary>
		/// Opens the first queued popup ("Type|arg") with its arg.
		/// </summary>
		public void OpenLobbyEnterPopups()
		{
			if (SV.LOBBY_ENTER_POPUPS.Count == 0)
				return;
			string[] form = SV.LOBBY_ENTER_POPUPS[0].Split(new[] { '|' }, 2);
			SV.LOBBY_ENTER_POPUPS.RemoveAt(0);
			GameObject go = (GameObject)typeof(Popups).GetField(form[0].ToLower())?.GetValue(popupManager.myPopups);
			if (go == null)
				return;
			go.SetActive(true);
			go.SendMessage("SetInfo", form.Length > 1 ? form[1] : null);
		}
	}
}
