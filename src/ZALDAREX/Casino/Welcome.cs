namespace ZALDAREX.Casino
{
	using UnityEngine;

	/// <summary>
	/// The welcome popup: shows the registration bonus text it is given.
	/// </summary>
	public class Welcome : MonoBehaviour
	{
		public UILabel lb_reward;

		public void SetInfo(string text)
		{
			lb_reward.text = text;
		}
	}
}
