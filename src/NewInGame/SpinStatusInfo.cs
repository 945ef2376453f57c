namespace NewInGame
{
	/// <summary>
	/// The state part of a spin reply: now_status is e.g. "FS" during free spins.
	/// </summary>
	public class SpinStatusInfo
	{
		public string now_status;
	}
}
