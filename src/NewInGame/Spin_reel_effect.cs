namespace NewInGame
{
	using System.Collections.Generic;

	/// <summary>
	/// How the reels stop, in entries played one after the other: per reel a ReelEffectionType, and
	/// the special-symbol cells [row, column] of the entry.
	/// </summary>
	public class Spin_reel_effect
	{
		public List<Spin_reel_efffect_t12> effect_value = new List<Spin_reel_efffect_t12>();
	}
}
