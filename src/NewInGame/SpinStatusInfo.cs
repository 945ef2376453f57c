namespace NewInGame
{
	/// <summary>
	/// The play mode of a spin reply: the mode played (now), the one this spin started (new, "" or NM
	/// for none, BN for a bonus game inside the spin) and the mode of the next spin with its count.
	/// </summary>
	public class SpinStatusInfo
	{
		public string now_status = "NM";
		public string new_status = "";
		public string next_status = "NM";
		public int next_spincnt;
	}
}
