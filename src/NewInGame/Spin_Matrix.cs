namespace NewInGame
{
	using System.Collections.Generic;

	/// <summary>
	/// The symbols a spin stops on: one list of symbol codes per matrix row. Themes derive from it
	/// to add their own ext payload.
	/// </summary>
	public class Spin_Matrix
	{
		public List<string>[] fin;
	}
}
