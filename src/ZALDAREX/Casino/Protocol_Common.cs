namespace ZALDAREX.Casino
{
	/// <summary>
	/// The error part every reply carries; err_code is "NONE" when the request went through.
	/// </summary>
	public class P_err_msg : Game.Net.IModel
	{
		public string err_code;
		public string err_msg;
		public string err_desc;
	}

	/// <summary>
	/// The header most replies carry: the reply id and the player's level, money and VIP state.
	/// </summary>
	public class P_Common_Info : P_err_msg
	{
		public string msgid;
		public obj_exp_info exp_info = new obj_exp_info();
		public obj_f_resource resource_info = new obj_f_resource();
		public obj_f_vip_info vip_info = new obj_f_vip_info();
	}

	public class obj_exp_info
	{
		public int level;
		public long exp_now;
		public long exp_next;
		public float exp_per;
	}
}
