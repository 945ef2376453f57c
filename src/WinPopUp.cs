using UnityEngine;
using UnityEngine.UI;

/// <summary>The view of the WinPopUp bundle: the win popup and the jackpot popup, each a label.</summary>
public class WinPopUp : MonoBehaviour
{
	public Text popWin;
	public Text popJackpot;
}
