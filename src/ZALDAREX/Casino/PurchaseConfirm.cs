namespace ZALDAREX.Casino
{
	using UnityEngine;

	/// <summary>
	/// Tells what a purchase cost.
	/// </summary>
	public class PurchaseConfirm : MonoBehaviour
	{
		public UILabel lb_price;

		public void SetItem(string price)
		{
			lb_price.text = price;
		}
	}
}
