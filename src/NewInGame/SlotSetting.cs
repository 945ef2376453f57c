namespace NewInGame
{
	using System;

	/// <summary>Machine-wide helpers: time ticks (DateTime, 100 ns) and money text.</summary>
	public static class SlotSetting
	{
		/// <summary>Set when a spin reply has arrived.</summary>
		public static bool isResultReceiveSpin;

		public static long GetNowTimeTick()
		{
			return DateTime.Now.Ticks;
		}

		public static long GetAddTimeTick(double _sec)
		{
			return DateTime.Now.Ticks + (long)(_sec * TimeSpan.TicksPerSecond);
		}

		/// <summary>1,234 below ten thousand, then 12.3K, 4.5M, 6.7B.</summary>
		public static string form_comma_KMB_decimal(long _money)
		{
			if (_money >= 1000000000L)
				return (_money / 1e9).ToString("0.#") + "B";
			if (_money >= 1000000L)
				return (_money / 1e6).ToString("0.#") + "M";
			if (_money >= 10000L)
				return (_money / 1e3).ToString("0.#") + "K";
			return _money.ToString("#,##0");
		}
	}
}
