namespace NewInGame
{
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// One reel: spins from StartTween until SnapTween, which stops it on the result (the manager's
	/// GetResultSymbol for each of its rows). While it spins, its cells (its child images) show the
	/// manager's random symbols for this reel.
	/// </summary>
	public class SlotReel : MonoBehaviour
	{
		public SlotManager mgr;
		public int reelNo;
		public bool isSpin;
		/// <summary>The opening strip: symbol keys, SP for a blank.</summary>
		public string[] strip;

		/// <summary>Takes the strip and shows its first rows.</summary>
		public void Init(SlotManager _mgr, int _reelNo, string _csv)
		{
			mgr = _mgr;
			reelNo = _reelNo;
			strip = _csv.Split(',');
			for (int y = 0; y < mgr.reelSetSize.y && y < strip.Length; y++)
			{
				int i = mgr.GetSymbolIndex(y, reelNo);
				SlotSymbol s = System.Array.Find(mgr.symbolPool, p => p.key == strip[y]);
				if (i < mgr.resultSymbols.Length)
					mgr.resultSymbols[i].sprite = s == null ? null : s.sprite_normal;
			}
		}

		public void StartTween()
		{
			isSpin = true;
		}

		void Update()
		{
			if (isSpin)
				foreach (Image cell in GetComponentsInChildren<Image>())
					cell.sprite = mgr.GetRandomSymbol(reelNo);
		}

		public void SnapTween()
		{
			isSpin = false;
			for (int y = 0; y < mgr.reelSetSize.y; y++)
				mgr.GetResultSymbol(reelNo, y);
		}

		public override string Describe()
		{
			return isSpin ? "spinning" : "stopped";
		}
	}
}
