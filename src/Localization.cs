using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Texts by key from Resources/Localization.txt, one "key=text" a line; an unknown key gives the key.
/// </summary>
public static class Localization
{
	static Dictionary<string, string> texts;

	public static string Get(string key)
	{
		if(texts == null)
		{
			texts = new Dictionary<string, string>();
			foreach(string line in Resources.Load<TextAsset>("Localization").text.Split('\n'))
			{
				int split = line.IndexOf('=');
				if(split > 0)
				{
					texts[line.Substring(0, split)] = line.Substring(split + 1).TrimEnd('\r');
				}
			}
		}
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
