namespace ZALDAREX.Casino
{
	public static class GameSetting
	{
		public const string CLIP_BUTTON_CLICK = "button_click";
		public const string CLIP_COLLECT_COINS = "collect_coins";
		public const string CLIP_LOTTO_MIX = "lotto_mix";
		public const string CLIP_LOTTO_OUT = "lotto_out";
	}
}
