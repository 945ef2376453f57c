namespace ZALDAREX.Casino
{
	using System.Collections;

	/// <summary>
	/// The slot requests (Protocol_Slots.cs): each waits until a good reply is stored, then one
	/// more frame (Http_Default.Send).
	/// </summary>
	public class Http_Slots : Http_Default
	{
		/// <summary>The slot machine list of the lobby (50010).</summary>
		public static IEnumerator IE_Req_Lobby()
		{
			return Send<P_Res_Lobby>(new P_Req_Lobby(), r =>
			{
				HttpResponseManager.instance.res_lobby_slot_list = r;
				HttpResponseManager.instance.my_common = r;
			});
		}

		/// <summary>
		/// Joins a machine (50020): the reply (spin_idx, bets, socket_valid) is kept in
		/// res_select_slots, its header in my_common; the wait ends one frame after a good reply.
		/// </summary>
		public static IEnumerator IE_Req_Select_Slots(int m_type)
		{
			P_Req_Select_Slots req = new P_Req_Select_Slots();
			req.m_type = m_type;
			req.join_type = 'N';
			return Send<P_Res_Select_Slots>(req, r =>
			{
				HttpResponseManager.instance.res_select_slots = r;
				HttpResponseManager.instance.my_common = r;
			});
		}
	}
}
