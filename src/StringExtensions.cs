/// <summary>
/// Helpers on strings that files use without any using.
/// </summary>
public static class StringExtensions
{
	/// <summary>The number the text holds, or 0 when it holds none.</summary>
	public static int ToInt(this string s)
	{
		return DataManager.DataManager.ToInt(s);
	}
}
