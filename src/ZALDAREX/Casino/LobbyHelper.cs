namespace ZALDAREX.Casino
{
	using System;
	using System.Collections;
	using UnityEngine;

	public static class LobbyHelper
	{
		/// <summary>
		/// One entry of SV.LOBBY_ENTER_POPUPS: "Type|arg", e.g. "Welcome|10,000 Coins". The lobby splits
		/// it at the first '|' to know which popup to open and what to hand it.
		/// </summary>
		public static string GetLobbyPopupsForm(PopUpType type, string arg)
		{
			return type + "|" + arg;
		}

		/// <summary>
		/// A countdown with its days, e.g. 90061 s gives "1d 01:01:01".
		/// </summary>
		public static string GetTimeInDForm(float seconds)
		{
			TimeSpan t = TimeSpan.FromSeconds(seconds);
			return (t.Days > 0 ? t.Days + "d " : "") + t.ToString(@"hh\:mm\:ss");
		}

		public static string GetItemImageName(ItemType type)
		{
			switch (type)
			{
				case ItemType.C: return "icon_coin";
				case ItemType.D: return "icon_diamond";
				default: return "icon_jackpot";
			}
		}

		/// <summary>
		/// e.g. "10,000 Coins".
		/// </summary>
		public static string GetItemFullNameInRewardForm(ItemType type, float quantity)
		{
			string name = type == ItemType.C ? "Coins" : type == ItemType.D ? "Diamonds" : "Jackpot " + type;
			return ((long)quantity).ToString("n0") + " " + name;
		}

		/// <summary>
		/// The big card sprite of a VIP grade name, e.g. "Gold" gives "card_gold".
		/// </summary>
		public static string GetGradeBigCardName(string grade)
		{
			return "card_" + (grade ?? "").ToLower();
		}

		/// <summary>
		/// The picture frame sprite of a grade code, e.g. "V1" gives "frame_v1".
		/// </summary>
		public static string GetGradeFrameNameByAType(string grade)
		{
			return "frame_" + (grade ?? "").ToLower();
		}

		/// <summary>
		/// 1,234,567 gives "1.23M"; under 1,000 the plain number.
		/// </summary>
		public static string GetAmountInKMBForm(long amount)
		{
			string[] units = { "", "K", "M", "B" };
			int u = 0;
			long div = 1;
			while (amount >= div * 1000 && u < units.Length - 1)
			{
				div *= 1000;
				u++;
			}
			return u == 0 ? amount.ToString() : ((decimal)(amount / (div / 100)) / 100).ToString("0.##") + units[u];
		}

		/// <summary>
		/// Counts the label from one amount to another over the given seconds, then calls done.
		/// </summary>
		public static IEnumerator IncreaseNumOverTime(float seconds, long from, long to, UILabel label, Action done, string prefix)
		{
			for (float t = 0; t < seconds; t += Time.deltaTime)
			{
				label.text = prefix + ((long)(from + (to - from) * (t / seconds))).ToString("n0");
				yield return null;
			}
			label.text = prefix + to.ToString("n0");
			if (done != null)
				done();
		}
	}
}
