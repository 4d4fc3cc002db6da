// Part of the small working replacement for NGUI 2.x: a sprite atlas; its list of sprites (names and rectangles),
// material and texture. A reference atlas hands everything on to its replacement.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name = "Unity Bug";
	}

	[SerializeField] Material material;
	[SerializeField] List<Sprite> sprites = new List<Sprite>();
	[SerializeField] UIAtlas mReplacement;

	public UIAtlas replacement
	{
		get { return mReplacement; }
		set { mReplacement = value != this ? value : null; }
	}

	public Material spriteMaterial
	{
		get { return mReplacement != null ? mReplacement.spriteMaterial : material; }
		set { if (mReplacement != null) mReplacement.spriteMaterial = value; else material = value; }
	}

	public List<Sprite> spriteList
	{
		get { return mReplacement != null ? mReplacement.spriteList : sprites; }
		set { if (mReplacement != null) mReplacement.spriteList = value; else sprites = value; }
	}

	public Texture texture { get { Material m = spriteMaterial; return m != null ? m.mainTexture : null; } }

	public Sprite GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (Sprite s in spriteList)
			if (s.name == name) return s;
		return null;
	}

	public List<string> GetListOfSprites()
	{
		List<string> list = new List<string>();
		foreach (Sprite s in spriteList) list.Add(s.name);
		return list;
	}
}
