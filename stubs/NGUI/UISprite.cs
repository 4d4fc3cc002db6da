// Part of the small working replacement for NGUI 2.x: a sprite widget; it keeps its atlas, sprite name and type.
using UnityEngine;

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }

	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";
	public Type type = Type.Simple;
	public bool fillCenter = true;
	public float fillAmount = 1f;

	public UIAtlas atlas { get { return mAtlas; } set { if (mAtlas != value) { mAtlas = value; mChanged = true; } } }

	public string spriteName
	{
		get { return mSpriteName; }
		set { if (mSpriteName != value) { mSpriteName = value; mChanged = true; } }
	}
}
