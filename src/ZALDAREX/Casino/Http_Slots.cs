namespace ZALDAREX.Casino
{
	using Game.Net;
	using Newtonsoft.Json;
	using System.Collections;

	/// <summary>
	/// The slot requests (Protocol_Slots.cs). As in the other groups, a request clears its flag
	/// and only a good reply stores the result and sets it again.
	/// </summary>
	public class Http_Slots : Http_Default
	{
		public static bool isLobbyLoaded;

		private static void Req_Lobby()
		{
			isLobbyLoaded = false;
			P_Req_Lobby requestObject = new P_Req_Lobby();
			requestObject.mdev = 'A';
			requestObject.mver = "23";
			requestObject.uid = SV.MY_INFO.id;
			requestObject.actoken = SV.MY_INFO.accessToken;
			HttpManager.instance.SetRequest(requestObject, "get", new HttpManager.__CallBack(Http_Slots._onLobby), null);
		}

		private static void _onLobby(object m)
		{
			P_Res_Lobby res = JsonConvert.DeserializeObject<P_Res_Lobby>(m.ToString(), Http_Default.jsonSettings);
			if (string.IsNullOrEmpty(res.err_msg))
			{
				HttpResponseManager.instance.res_lobby_slot_list = res;
				HttpResponseManager.instance.my_common = res;
				isLobbyLoaded = true;
			}
		}

		/// <summary>The slot machine list of the lobby (50010).</summary>
		public static IEnumerator IE_Req_Lobby()
		{
			Req_Lobby();
			while (!isLobbyLoaded)
			{
				yield return null;
			}
			yield return null;
		}

		/// <summary>
		/// Joins a machine (50020): the reply (spin_idx, bets, socket_valid) is kept in
		/// res_select_slots, its header in my_common; the wait ends one frame after a good reply.
		/// </summary>
		public static IEnumerator IE_Req_Select_Slots(int m_type)
		{
			bool loaded = false;
			P_Req_Select_Slots req = new P_Req_Select_Slots();
			req.uid = SV.MY_INFO.id;
			req.actoken = SV.MY_INFO.accessToken;
			req.mdev = 'A';
			req.mver = "23";
			req.m_type = m_type;
			req.join_type = 'N';
			HttpManager.instance.SetRequest(req, "get", m =>
			{
				P_Res_Select_Slots res = JsonConvert.DeserializeObject<P_Res_Select_Slots>(m.ToString(), jsonSettings);
				if (string.IsNullOrEmpty(res.err_msg))
				{
					HttpResponseManager.instance.res_select_slots = res;
					HttpResponseManager.instance.my_common = res;
					loaded = true;
				}
			});
			while (!loaded)
				yield return null;
			yield return null;
		}
	}
}
