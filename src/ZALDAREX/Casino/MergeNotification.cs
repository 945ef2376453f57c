namespace ZALDAREX.Casino
{
	using System;
	using UnityEngine;

	/// <summary>
	/// The account-merge notice, of the type it is opened with.
	/// </summary>
	public class MergeNotification : MonoBehaviour
	{
		public enum MergeNotiType
		{
			AnotherAccount,
		}

		public MergeNotiType notiType;
		public UILabel lb_type;

		public void OpenNotiByString(string type)
		{
			notiType = (MergeNotiType)Enum.Parse(typeof(MergeNotiType), type);
			lb_type.text = type;
		}
	}
}
