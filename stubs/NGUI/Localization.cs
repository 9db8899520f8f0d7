// Stand-in for NGUI: texts by key, read from the Localization text resource, one "key,text" per
// line.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string> s_texts;

	/// <summary>
	/// The key itself when it has no text.
	/// </summary>
	public static string Get(string key)
	{
		if (s_texts == null)
		{
			s_texts = new Dictionary<string, string>();
			TextAsset asset = Resources.Load<TextAsset>("Localization");
			foreach (string line in asset.text.Split('\n'))
			{
				int comma = line.IndexOf(',');
				if (comma > 0)
				{
					s_texts[line.Substring(0, comma)] = line.Substring(comma + 1).TrimEnd('\r');
				}
			}
		}
		string text;
		return key != null && s_texts.TryGetValue(key, out text) ? text : key;
	}
}
