using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Reads the start parameters that the hosting page puts in the player's src URL
/// ("game.unity3d?config=...&amp;be=..."), as name/value pairs of its query string.
/// </summary>
public class ParserSrcValue
{
	/// <summary>
	/// Null when the src URL holds no parameters, so the caller can report them missing.
	/// </summary>
	public static Hashtable Parse()
	{
		string src = Application.srcValue;
		if (src == null || src.IndexOf('?') < 0)
			return null;
		
		Hashtable table = null;
		string[] pairs = src.Substring(src.IndexOf('?') + 1).Split('&');
		for (int i = 0; i < pairs.Length; i++)
		{
			int eq = pairs[i].IndexOf('=');
			if (eq <= 0)
				continue;
			
			if (table == null)
				table = new Hashtable();
			table[Uri.UnescapeDataString(pairs[i].Substring(0, eq))] = Uri.UnescapeDataString(pairs[i].Substring(eq + 1).Replace('+', ' '));
		}
		return table;
	}
}
