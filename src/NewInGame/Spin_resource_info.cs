namespace NewInGame
{
	/// <summary>The player's coins after the spin.</summary>
	public class Spin_resource_info
	{
		public long coin;
	}
}
