/// <summary>
/// Whether a sound effect may overlap the one playing (None) or stops it first (Interrupt).
/// </summary>
public enum SoundInterruptType
{
	None,
	Interrupt,
}
