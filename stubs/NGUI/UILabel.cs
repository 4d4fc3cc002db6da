// Part of the small working replacement for NGUI 2.x: a text widget. It keeps its text, font and effect settings;
// its size is measured roughly from the text (half a unit a character, one a line); nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	[SerializeField] string mText = "";
	public UIFont font;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;
	public int lineWidth = 0;
	public int maxLineCount = 0;
	public bool shrinkToFit = false;
	// Added by the project: the largest scale a shrinking label may have.
	public float maxFontSize = 0f;

	public string text
	{
		get { return mText; }
		set
		{
			string t = value ?? "";
			if (mText != t) { mText = t; mChanged = true; }
		}
	}

	public override Vector2 relativeSize
	{
		get
		{
			string[] lines = mText.Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = Mathf.Max(longest, l.Length);
			float w = Mathf.Max(longest * 0.5f, 1f);
			float scale = transform.localScale.x;
			if (lineWidth > 0 && scale > 0f && w * scale > lineWidth) w = lineWidth / scale;
			return new Vector2(w, lines.Length);
		}
	}
}
