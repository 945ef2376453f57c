namespace ZALDAREX.Casino
{
	using Newtonsoft.Json.Linq;
	using UnityEngine;

	/// <summary>
	/// The big level-up gift: shows its coins and diamonds.
	/// </summary>
	public class GiftBox : MonoBehaviour
	{
		public UILabel lb_coin;
		public UILabel lb_diamond;

		public void SetInfo(string json)
		{
			JObject gift = JObject.Parse(json);
			lb_coin.text = ((long)gift["coin"]).ToString("n0");
			lb_diamond.text = ((long)gift["diamond"]).ToString("n0");
		}
	}
}
