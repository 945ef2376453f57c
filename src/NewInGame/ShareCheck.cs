namespace NewInGame
{
	using UnityEngine;

	/// <summary>The "share on Facebook" check of a result popup; checked again on each Init.</summary>
	public class ShareCheck : MonoBehaviour
	{
		public bool isCheck = true;

		public void Init()
		{
			isCheck = true;
		}

		public void OnToggle()
		{
			isCheck = !isCheck;
		}

		public override string Describe()
		{
			return isCheck ? "checked" : "unchecked";
		}
	}
}
