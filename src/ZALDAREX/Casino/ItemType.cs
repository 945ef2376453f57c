namespace ZALDAREX.Casino
{
	/// <summary>
	/// What a reward gives: coins, diamonds or one of the three lotto jackpots (the lotto's p_type).
	/// </summary>
	public enum ItemType
	{
		None,
		C,
		D,
		J1,
		J2,
		J3,
	}
}
