using UnityEngine;

/// <summary>
/// The theme scene's social panel (the players at the table), on the object that hosts it: one
/// row per seat of SocialUserModel (slot 1 up; slot 0 means "none" there) showing the nick and
/// whether I like and follow them.
/// </summary>
public class SocialMainController : MonoSingleton<SocialMainController>
{
	public const int SEAT_COUNT = 4;

	public UILabel[] seats;

	public static void ATTACH(MonoBehaviour host)
	{
		if (host.GetComponent<SocialMainController>() == null)
			host.gameObject.AddComponent<SocialMainController>();
		UPDATE_DATA();
	}

	public override void Awake()
	{
		base.Awake();
		seats = new UILabel[SEAT_COUNT];
		for (int i = 0; i < SEAT_COUNT; i++)
		{
			GameObject seat = new GameObject("Seat" + (i + 1));
			seat.transform.SetParent(transform, false);
			seats[i] = seat.AddComponent<UILabel>();
		}
	}

	/// <summary>Redraws the seats from SocialUserModel; nothing while no panel is attached.</summary>
	public static void UPDATE_DATA()
	{
		if (instance == null)
			return;
		for (int i = 0; i < instance.seats.Length; i++)
		{
			SocialUserModel.Data d = SocialUserModel.Instance.GetUser(i + 1);
			instance.seats[i].gameObject.SetActive(d != null);
			if (d != null)
				instance.seats[i].text = d.pv.f_baseinfo.nick + (d.pv.btn_like == 1 ? " [like]" : "") + (d.pv.btn_share == 1 ? " [follow]" : "");
		}
	}
}
