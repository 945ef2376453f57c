using System;
using System.Collections.Generic;

/// <summary>
/// The chat's word filter.
/// </summary>
public static class ChatMessageModel
{
	public static List<string> filterWords = new List<string>();

	/// <summary>
	/// The filter file holds one word per line (or comma separated).
	/// </summary>
	public static void SetFilterData(string text)
	{
		filterWords = new List<string>(text.Split(new[] { '\n', '\r', ',' }, StringSplitOptions.RemoveEmptyEntries));
	}

	/// <summary>
	/// The message with every filter word (any case) covered by as many '*'.
	/// </summary>
	public static string FilterString(string message)
	{
		foreach (string word in filterWords)
			message = System.Text.RegularExpressions.Regex.Replace(message, System.Text.RegularExpressions.Regex.Escape(word.Trim()), m => new string('*', m.Length), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		return message;
	}
}
