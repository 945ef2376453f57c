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
}
