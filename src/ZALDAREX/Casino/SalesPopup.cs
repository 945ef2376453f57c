namespace ZALDAREX.Casino
{
	using UnityEngine;

	/// <summary>
	/// A sale the server announces (10130).
	/// </summary>
	public class SalesPopup : MonoBehaviour
	{
		public class SalesPopupInfo
		{
			public obj_Popup_List popup;
		}
	}
}
