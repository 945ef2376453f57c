namespace ZALDAREX.Casino
{
	public class LobbySystemManager : MonoSingleton<LobbySystemManager>
	{
		/// <summary>
		/// Set when the login scene is reloaded: the lobby then goes instead of living on.
		/// </summary>
		public bool destroyOnLoad;

		// The header as the slot machines update it (the lobby issue writes the lobby's own).
		public long headerCoin, headerDiamond;
		public int headerLevel;
		public float expValue;
		public string lastShare;

		/// <summary>0 takes the amount from my_common.</summary>
		public void SetHeaderCoin(long coin, bool countUp = false) { headerCoin = coin == 0 ? HttpResponseManager.instance.my_common.resource_info.coin : coin; }
		public void SetHeaderDiamond(long diamond, bool countUp = false) { headerDiamond = diamond == 0 ? HttpResponseManager.instance.my_common.resource_info.diamond : diamond; }
		public void SetHeaderLevel(int level) { headerLevel = level == 0 ? HttpResponseManager.instance.my_common.exp_info.level : level; }
		public void SetExpProgressbar(float value) { expValue = value == 0f ? HttpResponseManager.instance.my_common.exp_info.exp_per * 0.01f : value; }
		public void PlayLevelUpAnim(bool big = false, long coin = 0, int diamond = 0) { }
		public void On_AddInbox_EventAlarm() { }
		public bool IsThePopupOpened(PopUpType type) { return false; }
		public void DisaplyVegasWinCardSlot(int m_type) { }
		public void FaceBookShare(FacebookShareType type, int m_type, long coins, int level) { lastShare = type + " " + m_type + " " + coins + " " + level; }
	}
}
