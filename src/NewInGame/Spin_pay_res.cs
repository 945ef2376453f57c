namespace NewInGame
{
	using System.Collections.Generic;

	/// <summary>One winning line: the row per reel, how many reels from the left pay, and the coins.</summary>
	public class Spin_pay_res
	{
		public List<string> payline = new List<string>();
		public int count;
		public long reward;
	}
}
