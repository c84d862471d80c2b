// Stand-in for the NGUI widget library: a text label.
using UnityEngine;

public class UILabel : UIWidget
{
	string mText = "";
	Font mTrueTypeFont;
	int mFontSize = 16;

	public bool applyGradient = false;
	public int spacingY = 0;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public Font trueTypeFont
	{
		get { return mTrueTypeFont; }
		set { mTrueTypeFont = value; }
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = value; }
	}

	/// <summary>
	/// The size the text takes when printed: a glyph is taken as half the font size wide, a line as the font size high.
	/// </summary>
	public Vector2 printedSize
	{
		get
		{
			string[] lines = mText.Split('\n');
			int longest = 0;
			foreach (string line in lines) longest = Mathf.Max(longest, line.Length);
			return new Vector2(longest * mFontSize * 0.5f, lines.Length * mFontSize + (lines.Length - 1) * spacingY);
		}
	}
}
