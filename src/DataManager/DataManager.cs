namespace DataManager
{
	/// <summary>
	/// Conversions of the text values replies carry.
	/// </summary>
	public class DataManager
	{
		/// <summary>The number the text holds, or 0 when it holds none.</summary>
		public static int ToInt(string s)
		{
			int n;
			int.TryParse(s, out n);
			return n;
		}
	}
}
