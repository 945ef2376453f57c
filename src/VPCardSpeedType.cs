/// <summary>
/// How fast the video poker cards are placed; the speed buttons are numbered Skip 0 to Fastest 3.
/// Normal is the zero value: the manager never sets its speed fields, so a table starts at normal.
/// </summary>
public enum VPCardSpeedType
{
	Skip = -1,
	Normal,
	Fast,
	Fastest,
}
