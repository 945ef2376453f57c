namespace NewInGame
{
	/// <summary>The spin button's face: spin or stop, each usable or not.</summary>
	public enum SpinButtonStatus
	{
		S01_SPIN,
		S02_SPIN_DISABLE,
		S03_STOP,
		S04_STOP_DISABLE,
	}
}
