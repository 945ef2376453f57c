namespace ZALDAREX.Casino
{
	using System;
	using UnityEngine;

	public class LobbySystemManager : MonoSingleton<LobbySystemManager>
	{
		[Serializable]
		public class Popups
		{
			public GameObject giftbox;
			public GameObject sales_popup;
		}

		[Serializable]
		public class PopupManager
		{
			public Popups myPopups;
		}

		[Serializable]
		public class HeaderLabels
		{
			public UILabel h_coin, h_diamond, h_level;
		}

		/// <summary>
		/// Set when the login scene is reloaded: the lobby then goes instead of living on.
		/// </summary>
		public bool destroyOnLoad;
		public PopupManager popupManager;
		public HeaderLabels myLabels;
		public GameObject go_inboxAlarm;
		public Spine.Unity.SkeletonAnimation spine_levelUp;

		/// <summary>A popup is open while its object (named after the PopUpType in lower case) is active.</summary>
		public bool IsThePopupOpened(PopUpType type)
		{
			GameObject go = (GameObject)typeof(Popups).GetField(type.ToString().ToLower())?.GetValue(popupManager.myPopups);
			return go != null && go.activeSelf;
		}

		/// <summary>0 takes the amount from my_common.</summary>
		public void SetHeaderCoin(long coin, bool countUp = false)
		{
			myLabels.h_coin.text = (coin == 0 ? HttpResponseManager.instance.my_common.resource_info.coin : coin).ToString("n0");
		}

		public void SetHeaderDiamond(long diamond, bool countUp = false)
		{
			myLabels.h_diamond.text = (diamond == 0 ? HttpResponseManager.instance.my_common.resource_info.diamond : diamond).ToString("n0");
		}

		public void SetHeaderLevel(int level)
		{
			myLabels.h_level.text = (level == 0 ? HttpResponseManager.instance.my_common.exp_info.level : level).ToString();
		}

		/// <summary>Plays the level-up animation; a big level-up also opens the GiftBox.</summary>
		public void PlayLevelUpAnim(bool big = false, long coin = 0, int diamond = 0)
		{
			spine_levelUp.state.SetAnimation(0, big ? "big_levelup" : "levelup", false);
			if (big)
				ZALDAREXTools.SetActive(popupManager.myPopups.giftbox, true);
		}

		public void On_AddInbox_EventAlarm()
		{
			ZALDAREXTools.SetActive(go_inboxAlarm, true);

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
