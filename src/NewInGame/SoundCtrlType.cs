namespace NewInGame
{
	/// <summary>The sounds of a machine; the names holding "bgm" are the looping music.</summary>
	public enum SoundCtrlType
	{
		bgm_main, bgm_spin, Temp_01_bgm, Temp_02_bgm, wildspin_loop_bgm,
		click, spin_start, spin_snap, popup_coin_count, popup_coin_count_end,
		wildwild_start, wildspin_start, wildspin_MultiSymbol, wildspin_Card,
		Temp_SFX_01, Temp_SFX_02, Temp_SFX_03, Temp_SFX_04, Temp_SFX_05, Temp_SFX_06,
		Temp_SFX_07, Temp_SFX_08, Temp_SFX_09, Temp_SFX_10, Temp_SFX_11, Temp_SFX_12,
	}
}
