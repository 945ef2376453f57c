namespace NewInGame
{
	using ZALDAREX.Casino;

	/// <summary>The popups a spin reply asks for.</summary>
	public class Spin_popup
	{
		public bool isPopUp;
		public popup_levelup_info levelup;
		public popup_levelup_info biglevelup;
		public object mission;
		public popup_goodscore_info good_score;
		public popup_goodscore_info jb_res;
	}
}
