/// <summary>
/// Small conversions; ToInt also reads as "7".ToInt().
/// </summary>
public static class DmUtil
{
	/// <summary>
	/// The number in the text, or 0 when it holds none.
	/// </summary>
	public static int ToInt(this string text)
	{
		int value;
		int.TryParse(text, out value);
		return value;
	}
}
