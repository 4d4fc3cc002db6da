/*
 * Swaps a UISprite to a named sprite when the current atlas contains it. It can also change the
 * atlas, resize to pixel-perfect, and toggle an extra label.
 */
using UnityEngine;

public class SpriteChange : MonoBehaviour
{
	public UISprite sprite;

    public GameObject label;

	public bool makePixelPerfect = false;

	public void SetSprite(string mName)
	{
		// An unknown name leaves the current sprite in place and logs a warning. Pixel-perfect
		// resizing still runs afterwards.
		if (sprite.atlas.GetSprite(mName) != null)
		{
			sprite.name = mName;
			sprite.spriteName = mName;
		}
		else
		{
			Debug.LogWarning("Sprite " + mName + " does not exist in atlas " + sprite.atlas.name + " Check to see if the correct atlas is being used");
		}

		if (makePixelPerfect)
		{
			sprite.MakePixelPerfect();
		}
	}

	public void SetAtlas(UIAtlas mAtlas)
	{
		sprite.atlas = mAtlas;
	}

    public void Toggle2X(bool state)
    {
        NGUITools.SetActive(label, state);
    }
}
