namespace ZALDAREX.Casino
{
	using System;
	using Newtonsoft.Json;
	using UnityEngine;
	using UnityEngine.SceneManagement;

	/// <summary>
	/// The lobby: its header (coins, diamonds, level, exp), the loading effect and the popups, one
	/// object per PopUpType under popupManager.myPopups. It lives on into the theme scenes, whose
	/// code updates the header, until destroyOnLoad is set.
	/// </summary>
	public class LobbySystemManager : MonoSingleton<LobbySystemManager>
	{
		[Serializable]
		public class Popups
		{
			// Named after PopUpType in lower case; OpenPopup finds them by that name.
			public GameObject welcome, sales_popup, giftbox, profile, shop, purchaseconfirm, purchasefailed, rewardcollect,
				roulette, rouletteshop, lotto, lotto_jackpot, mergecompare, mergenoti, sendgiftstofriends, membership;
		}

		[Serializable]
		public class PopupManager
		{
			public Popups myPopups;
		}

		[Serializable]
		public class HeaderLabels
		{
			public UILabel h_coin, h_diamond, h_level, loading;
		}

		/// <summary>
		/// Set when the login scene is reloaded: the lobby then goes instead of living on.
		/// </summary>
		public bool destroyOnLoad;
		public PopupManager popupManager;
		public HeaderLabels myLabels;
		public UIProgressBar pb_exp;
		public GameObject go_loadingEffect;
		public GameObject go_inboxAlarm;
		public UILabel lb_vegasWinCard;
		public Spine.Unity.SkeletonAnimation spine_levelUp;

		public override void Awake()
		{
			isPersistant = true;
			base.Awake();
			SceneManager.sceneLoaded += OnSceneLoaded;
		}

		void OnDestroy()
		{
			SceneManager.sceneLoaded -= OnSceneLoaded;
		}

		void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			if (destroyOnLoad)
				Destroy(gameObject);
		}

		void Start()
		{
			SetHeaderCoin(0);
			SetHeaderDiamond(0);
			SetHeaderLevel(0);
			SetExpProgressbar(0f);
			OpenLobbyEnterPopups();
		}

		GameObject Popup(PopUpType type)
		{
			return (GameObject)typeof(Popups).GetField(type.ToString().ToLower())?.GetValue(popupManager.myPopups);
		}

		/// <summary>
		/// Shows the popup, then hands arg to its method as SendMessage does. A popup that loads its
		/// data (loadData) shows the loading effect itself.
		/// </summary>
		public void OpenPopup(PopUpType type, bool loadData, string method, string arg = null)
		{
			GameObject go = Popup(type);
			go.SetActive(true);
			if (!string.IsNullOrEmpty(method))
				go.SendMessage(method, arg);
		}

		/// <summary>
		/// Hides the popup; when none is left open, the next queued enter popup follows.
		/// </summary>
		public void ClosePopup(PopUpType type)
		{
			ZALDAREXTools.SetActive(Popup(type), false);
			if (GetActivePopupCounts() == 0)
				OpenLobbyEnterPopups();
		}

		public void SendMessageToPopup(PopUpType type, string method, object value)
		{
			Popup(type).SendMessage(method, value);
		}

		public bool IsThePopupOpened(PopUpType type)
		{
			GameObject go = Popup(type);
			return go != null && go.activeSelf;
		}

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
		/// Opens the first of the queued popups (LobbyHelper.GetLobbyPopupsForm); the next one opens
		/// when it closes.
		/// </summary>
		public void OpenLobbyEnterPopups()
		{
			if (SV.LOBBY_ENTER_POPUPS.Count == 0)
				return;
			string[] form = SV.LOBBY_ENTER_POPUPS[0].Split(new[] { '|' }, 2);
			SV.LOBBY_ENTER_POPUPS.RemoveAt(0);
			OpenPopup((PopUpType)Enum.Parse(typeof(PopUpType), form[0]), false, "SetInfo", form.Length > 1 ? form[1] : null);
		}

		public void SetActiveLoadingEffect(bool value, string message = "")
		{
			ZALDAREXTools.SetActive(go_loadingEffect, value);
			myLabels.loading.text = message;
		}

		/// <summary>
		/// 0 takes the amount from my_common; countUp counts from the shown amount.
		/// </summary>
		public void SetHeaderCoin(long coin, bool countUp = false)
		{
			SetAmount(myLabels.h_coin, coin == 0 ? HttpResponseManager.instance.my_common.resource_info.coin : coin, countUp);
		}

		public void SetHeaderDiamond(long diamond, bool countUp = false)
		{
			SetAmount(myLabels.h_diamond, diamond == 0 ? HttpResponseManager.instance.my_common.resource_info.diamond : diamond, countUp);
		}

		void SetAmount(UILabel label, long amount, bool countUp)
		{
			if (countUp)
				StartCoroutine(LobbyHelper.IncreaseNumOverTime(1f, ZALDAREXTools.ConverStringToLong(label.text), amount, label, null, ""));
			else
				label.text = amount.ToString("n0");
		}

		public void SetHeaderLevel(int level)
		{
			myLabels.h_level.text = (level == 0 ? HttpResponseManager.instance.my_common.exp_info.level : level).ToString();
		}

		public void SetExpProgressbar(float value)
		{
			pb_exp.value = value == 0f ? HttpResponseManager.instance.my_common.exp_info.exp_per * 0.01f : value;
		}

		/// <summary>
		/// Plays the level-up animation; a big level-up also opens the GiftBox with its reward.
		/// </summary>
		public void PlayLevelUpAnim(bool big = false, long coin = 0, int diamond = 0)
		{
			spine_levelUp.state.SetAnimation(0, big ? "big_levelup" : "levelup", false);
			if (big)
				OpenPopup(PopUpType.GiftBox, false, "SetInfo", JsonConvert.SerializeObject(new { coin, diamond }));
		}

		public void On_AddInbox_EventAlarm()
		{
			ZALDAREXTools.SetActive(go_inboxAlarm, true);
		}

		/// <summary>
		/// A slot's mission is done: its Vegas win card shows.
		/// </summary>
		public void DisaplyVegasWinCardSlot(int m_type)
		{
			lb_vegasWinCard.text = m_type.ToString();
			ZALDAREXTools.SetActive(lb_vegasWinCard.gameObject, true);
		}

		public void FaceBookShare(FacebookShareType type, int m_type, long coins, int level)
		{
			FacebookManager.instance.Share(type.ToString(), string.Format("{0} {1} coins at level {2} (slot {3})", type, coins.ToString("n0"), level, m_type));
		}
	}
}
