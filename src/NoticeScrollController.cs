/// <summary>
/// The scrolling notice bar: it counts the player's spins and runs in the lobby or in a game.
/// </summary>
public class NoticeScrollController : MonoSingleton<NoticeScrollController>
{
	public int spinCount;

	public void AddSpinCount()
	{
		spinCount++;
	}

	public void PlayInGame()
	{
		gameObject.SetActive(true);
	}
}
