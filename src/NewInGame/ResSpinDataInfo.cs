namespace NewInGame
{
	using System.Collections.Generic;
	using ZALDAREX.Casino;

	/// <summary>The spin reply (50041) as the step machine reads it.</summary>
	public class ResSpinDataInfo : P_Common_Info
	{
		public long spin_idx;
		public SpinStatusInfo status = new SpinStatusInfo();
		public List<Spin_pay_res> pay_res = new List<Spin_pay_res>();
		/// <summary>The win of this spin, or the running total of the bonus mode it belongs to.</summary>
		public long allget_money;
		public Spin_reel_effect reel_effect = new Spin_reel_effect();
		public Spin_Matrix matrix;
	}
}
