namespace NewInGame
{
	using System;
	using UnityEngine;

	/// <summary>A symbol-pool entry: the matrix code and its sprites.</summary>
	[Serializable]
	public class SlotSymbol
	{
		public string key;
		public Sprite sprite_normal;
		public Sprite sprite_blur;
	}
}
