namespace NewInGame
{
	using System;

	/// <summary>The animations of one symbol key, one per cell (highlight or dimmed).</summary>
	[Serializable]
	public class SlotSymbolAni
	{
		public string key;
		public SlotSpineAni[] AniObj;
	}
}
