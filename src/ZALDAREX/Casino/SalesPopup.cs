namespace ZALDAREX.Casino
{
	using Newtonsoft.Json;
	using UnityEngine;

	/// <summary>
	/// A sale the server announces (10130): its image and where its links lead.
	/// </summary>
	public class SalesPopup : MonoBehaviour
	{
		public UITexture tt_image;
		public UILabel lb_links;

		public class SalesPopupInfo
		{
			public obj_Popup_List popup;
		}

		public void SetInfo(string json)
		{
			obj_Popup_List popup = JsonConvert.DeserializeObject<SalesPopupInfo>(json).popup;
			// the picture is downloaded; a failed download leaves it empty
			tt_image.mainTexture = null;
			TextureUrlMgr.Instance.LoadTexture(this, popup.image, texture => tt_image.mainTexture = texture, false);
			lb_links.text = "";
			foreach (obj_Popup_array link in popup.link_arr)
				lb_links.text += link.l_type + ":" + link.l_target + " ";
		}
	}
}
