using System.Linq;
using UnityEngine;
using ZALDAREX.Casino;

/// <summary>
/// The invite-friends popup: shows how many friends are chosen and invites them to the theme
/// played last.
/// </summary>
public class InviteFriendController : MonoSingleton<InviteFriendController>
{
	public UILabel lb_selected;

	public static void SetSelectedFriend(int selected, int total)
	{
		if (instance != null)
			instance.lb_selected.text = selected + " / " + total;
	}

	public static void InviteFriends(int[] fids)
	{
		instance.StartCoroutine(Http_Friends.IE_Req_Invite_Friend_To_Thema(fids.Select(f => f.ToString()).ToArray(), 'S', GlobalGameModel.Instance.lastThemeId));
	}
}
