namespace ZALDAREX.Casino
{
	using Newtonsoft.Json;
	using UnityEngine;

	/// <summary>
	/// A sale the server announces (10130): its image and where its links lead.
	/// </summary>
	public class SalesPopup : MonoBehaviour
	{
		public UILabel lb_image;
		public UILabel lb_links;

		public class SalesPopupInfo
		{
			public obj_Popup_List popup;
		}

		public void SetInfo(string json)
		{
			obj_Popup_List popup = JsonConvert.DeserializeObject<SalesPopupInfo>(json).popup;
			lb_image.text = popup.image;
			lb_links.text = "";
			foreach (obj_Popup_array link in popup.link_arr)
				lb_links.text += link.l_type + ":" + link.l_target + " ";
		}
	}
}
