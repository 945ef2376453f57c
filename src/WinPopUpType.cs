/// <summary>The win popups of a machine; close is none.</summary>
public enum WinPopUpType
{
	close,
	BigWin,
	HuseWin,
	MegaWin,
	FiveOfAKind,
	Congratulation,
}
