// Stand-in for NGUI's NGUIMath and NGUIText: colour from a hex number, stripping of [..] markup, the alignment enum.
using System.Text;
using UnityEngine;

public static class NGUIMath
{
	// 0xRRGGBBAA to a colour.
	public static Color HexToColor(uint val)
	{
		return new Color(((val >> 24) & 0xFF) / 255f, ((val >> 16) & 0xFF) / 255f, ((val >> 8) & 0xFF) / 255f, (val & 0xFF) / 255f);
	}
}

public static class NGUIText
{
	public enum Alignment
	{
		Automatic,
		Left,
		Center,
		Right,
		Justified,
	}

	static readonly string[] sTags = { "-", "b", "/b", "i", "/i", "u", "/u", "s", "/s", "sub", "/sub", "sup", "/sup", "c", "/c", "/url" };

	// Removes markup: [rrggbb], [rrggbbaa], [-], [b] [i] [u] [s] [sub] [sup] [c] and their closings, [url=...] and [/url].
	public static string StripSymbols(string text)
	{
		if (text == null) return null;
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; ++i)
		{
			if (text[i] == '[')
			{
				int end = text.IndexOf(']', i + 1);
				if (end > i && IsSymbol(text.Substring(i + 1, end - i - 1)))
				{
					i = end;
					continue;
				}
			}
			sb.Append(text[i]);
		}
		return sb.ToString();
	}

	static bool IsSymbol(string s)
	{
		if (System.Array.IndexOf(sTags, s) >= 0 || s.StartsWith("url=")) return true;
		if (s.Length != 6 && s.Length != 8) return false;
		foreach (char c in s) if (!System.Uri.IsHexDigit(c)) return false;
		return true;
	}
}
