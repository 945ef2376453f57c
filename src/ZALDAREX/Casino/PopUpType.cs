namespace ZALDAREX.Casino
{
	/// <summary>
	/// The lobby's popups, each one object under LobbySystemManager.popupManager.myPopups.
	/// </summary>
	public enum PopUpType
	{
		None,
		Welcome,
		Sales_Popup,
		GiftBox,
		Profile,
		Shop,
		PurchaseConfirm,
		PurchaseFailed,
		RewardCollect,
		Roulette,
		RouletteShop,
		Lotto,
		Lotto_Jackpot,
		MergeCompare,
		MergeNoti,
		SendGiftsToFriends,
		Membership,
	}
}
