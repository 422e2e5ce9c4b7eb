// Stand-in for NGUI's UILabel, written for this project from what the game calls (not NGUI's code).
using System.Text;
using UnityEngine;

/// <summary>A text widget. It holds its text and style; relativeSize estimates the printed size.</summary>
public class UILabel : UIWidget
{
	public enum Effect { None, Outline }

	public string text = "";
	public UIFont font;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;
	/// <summary>Wrap width in pixels; 0 means no wrapping.</summary>
	public int lineWidth;

	/// <summary>
	/// Printed size in font-size units (multiply by transform.localScale for pixels):
	/// x = widest line (half-width characters count 0.5, others 1), y = number of lines.
	/// Colour codes such as [ff0000] and [-] are not counted; lineWidth wraps lines.
	/// </summary>
	public Vector2 relativeSize
	{
		get
		{
			string s = StripCodes(text);
			if (s.Length == 0) return Vector2.zero;
			float scale = transform.localScale.x;
			float maxUnits = (lineWidth > 0 && scale > 0f) ? lineWidth / scale : float.MaxValue;
			float widest = 0f, current = 0f;
			int lines = 1;
			foreach (char c in s)
			{
				if (c == '\r') continue;
				if (c == '\n') { lines++; current = 0f; continue; }
				float w = CharWidth(c);
				if (current > 0f && current + w > maxUnits) { lines++; current = 0f; }
				current += w;
				if (current > widest) widest = current;
			}
			return new Vector2(widest, lines);
		}
	}

	static float CharWidth(char c)
	{
		return (c < 0x0100 || (c >= 0xFF61 && c <= 0xFF9F)) ? 0.5f : 1f;
	}

	static string StripCodes(string s)
	{
		if (string.IsNullOrEmpty(s)) return "";
		var sb = new StringBuilder(s.Length);
		for (int i = 0; i < s.Length; i++)
		{
			if (s[i] == '[')
			{
				int end = s.IndexOf(']', i);
				if (end == i + 2 && s[i + 1] == '-') { i = end; continue; }
				if (end == i + 7 && IsHex(s, i + 1, 6)) { i = end; continue; }
			}
			sb.Append(s[i]);
		}
		return sb.ToString();
	}

	static bool IsHex(string s, int start, int count)
	{
		for (int i = start; i < start + count; i++)
			if (!System.Uri.IsHexDigit(s[i])) return false;
		return true;
	}
}
