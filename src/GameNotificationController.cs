/// <summary>
/// In-game notices, checked every few seconds: tells the player when the timed bonus is ready.
/// </summary>
public class GameNotificationController : MonoSingleton<GameNotificationController>
{
	public UILabel lbNotice;

	private bool bonusWaiting;

	public void Tick()
	{
		if (TimerManager.instance == null)
			return;
		bool waiting = TimerManager.instance.BonanzaTime > 0;
		if (bonusWaiting && !waiting)
			lbNotice.text = "Your bonus is ready!";
		bonusWaiting = waiting;
	}
}
