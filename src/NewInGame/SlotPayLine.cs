namespace NewInGame
{
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>The pay lines of a result, drawn as their rows per reel ("1-1-1").</summary>
	public class SlotPayLine : MonoBehaviour
	{
		public Text txtLines;
		List<Spin_pay_res> lines = new List<Spin_pay_res>();
		Color[] colors;

		public void Clear()
		{
			lines = new List<Spin_pay_res>();
			txtLines.text = string.Empty;
		}

		public void SetPayLines(List<Spin_pay_res> _lines, Color[] _colors)
		{
			lines = _lines;
			colors = _colors;
		}

		public void ShowPayLine_All()
		{
			txtLines.text = string.Join(" ", lines.ConvertAll(Line));
		}

		/// <summary>Line _i alone, in its colour.</summary>
		public void ShowPayLine(int _i)
		{
			txtLines.text = Line(lines[_i]);
			if (colors != null && colors.Length > 0)
				txtLines.color = colors[_i % colors.Length];
		}

		static string Line(Spin_pay_res _p)
		{
			return string.Join("-", _p.payline.GetRange(0, System.Math.Min(_p.count, _p.payline.Count)));
		}
	}
}
