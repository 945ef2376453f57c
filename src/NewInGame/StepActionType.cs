namespace NewInGame
{
	/// <summary>
	/// The steps of a spin in their order. Everything before the mode-end handling is below 301
	/// (SlotController_t13 reads it); Ready, after a spin, is above it.
	/// </summary>
	public enum StepActionType
	{
		InitActCommon = 100,
		Spin = 110,
		SpinReelEffection = 120,
		SpinReelEffect_Stop = 130,
		Result_CoinUp = 200,
		Result_EndCoinUp = 210,
		Result_NotWin = 220,
		Result_NotWin_out = 230,
		PopUp = 240,
		Wait = 250,
		PayLine = 260,
		PayLine_Out = 270,
		ModeEnd = 301,
		Ready = 400,
	}
}
