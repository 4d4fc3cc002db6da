// Part of the small working replacement for NGUI 2.x: a widget showing a whole texture; it keeps the texture,
// material, shader and uv rectangle.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMat;
	[SerializeField] Shader mShader;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

	public Texture mainTexture { get { return mTexture; } set { if (mTexture != value) { mTexture = value; mChanged = true; } } }

	public Material material { get { return mMat; } set { mMat = value; mChanged = true; } }

	public Shader shader { get { return mShader; } set { mShader = value; mChanged = true; } }

	/// <summary>Scales the widget to the texture's size in pixels.</summary>
	public override void MakePixelPerfect()
	{
		if (mTexture != null)
		{
			Vector3 s = transform.localScale;
			transform.localScale = new Vector3(mTexture.width * uvRect.width, mTexture.height * uvRect.height, s.z);
		}
		base.MakePixelPerfect();
	}
}
