namespace ZALDAREX.Casino
{
	/// <summary>
	/// What a Facebook share tells of.
	/// </summary>
	public enum FacebookShareType
	{
		bonus_spin,
		bonus_game,
		lotto,
	}
}
