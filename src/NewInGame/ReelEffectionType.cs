namespace NewInGame
{
	/// <summary>A reel's part in a reel_effect entry, as the server numbers it.</summary>
	public enum ReelEffectionType
	{
		STOP = 0,
		STOP_EFT = 1,
		SPIN_EFT = 2,
	}
}
