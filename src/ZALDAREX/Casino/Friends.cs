namespace ZALDAREX.Casino
{
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// The Friends popup: its tabs (my friends, followers, online players) load the first page
	/// into HttpResponseManager.friend_list and show it in the list.
	/// </summary>
	public class Friends : MonoSingleton<Friends>
	{
		public SV_Friends sv_friends;

		public void OnMyFriendsClick()
		{
			StartCoroutine(Load(SV_Friends.FriendsPopupType.MyFriends));
		}

		public void OnFollowersClick()
		{
			StartCoroutine(Load(SV_Friends.FriendsPopupType.Followers));
		}

		public void OnOnlineFriendsClick()
		{
			StartCoroutine(Load(SV_Friends.FriendsPopupType.OnliePlayers));
		}

		private IEnumerator Load(SV_Friends.FriendsPopupType type)
		{
			HttpResponseManager responses = HttpResponseManager.instance;
			P_Res_App_Friends_List page;
			// An error reply stores no page, so a page still held from before leaves the list as it is.
			object[] held = { responses.res_app_friends_list, responses.res_friends_request, responses.res_online_user };
			if (type == SV_Friends.FriendsPopupType.MyFriends)
			{
				yield return StartCoroutine(Http_Friends.IE_Req_App_Friends_List(0, SV.MAX_FRIENDS_TO_LOAD, 'A'));
				page = responses.res_app_friends_list;
			}
			else if (type == SV_Friends.FriendsPopupType.Followers)
			{
				yield return StartCoroutine(Http_Friends.IE_Req_Friends_Request_List(0, SV.MAX_FRIENDS_TO_LOAD));
				page = responses.res_friends_request;
			}
			else
			{
				yield return StartCoroutine(Http_Friends.IE_Req_Online_User());
				page = responses.res_online_user;
			}
			if (System.Array.IndexOf(held, page) >= 0)
				yield break;
			responses.friend_list = new List<obj_app_friends_list>(page.friend_list);
			// The list sets itself up again when it is enabled.
			sv_friends.gameObject.SetActive(false);
			sv_friends.fPopupType = type;
			sv_friends.maxFriendCount = page.friend_cnt;
			sv_friends.gameObject.SetActive(true);
		}
	}
}
