/*
 * Puts the current level's background texture, loaded from its bundle by backgroundSetName, onto
 * this object's renderer material and UITexture. whenToApply decides whether Apply runs in Awake,
 * in Start, or one frame after Start. An empty set name leaves everything untouched.
 */
using UnityEngine;
using System.Collections;

public class SetTextureBasedOnLevel : MonoBehaviour
{
	public enum WhenToApply
	{
		OnAwake,
		OnStart,
		After1stFrame
	}
	
	public bool applyCustomOffset;
	public WhenToApply whenToApply;
	public Vector2 textureUVOffset = new Vector2(0f, 0f);
	public Vector2 textureUVScale = new Vector2(1f, 1f);
	
	void Awake()
	{
		if (whenToApply == WhenToApply.OnAwake)
		{
			Apply();
		}
	}
	
	void Start()
	{
		if (whenToApply == WhenToApply.OnStart)
		{
			Apply();
		}
		else if (whenToApply == WhenToApply.After1stFrame)
		{
			StartCoroutine(ApplyAfter1Frame());
		}
	}
	
	IEnumerator ApplyAfter1Frame()
	{
		// Yielding null resumes the coroutine on the next frame.
		yield return null;
		Apply();
	}
	
	void Apply()
	{
		if ((LevelManager.CurrentLevel.backgroundSetName != string.Empty))
		{
            if (renderer != null && renderer.sharedMaterial != null)
            {
				// The shared material is cloned and assigned first. That way the sharedMaterial
				// write below changes only this renderer's copy, not every object using the
				// original.
				Material mat = Instantiate(renderer.sharedMaterial) as Material;
				renderer.material = mat;

				string assetName = LevelManager.CurrentLevel.backgroundSetName;
				Texture mainTexture = LevelAtlasLoader.Instance.LoadTextureFromBundle(LevelManager.CurrentLevel.levelName, assetName, LevelManager.CurrentLevel.downloadOnly);

				renderer.sharedMaterial.mainTexture = mainTexture;
				if (mainTexture == null) {
					Debug.LogError("Did not load " + assetName, gameObject);
				}
			}

            UITexture uiTexture = gameObject.GetComponent<UITexture>();
            if (uiTexture != null)
            {
				string assetName = LevelManager.CurrentLevel.backgroundSetName;
				Texture mainTexture = LevelAtlasLoader.Instance.LoadTextureFromBundle(LevelManager.CurrentLevel.levelName, assetName, LevelManager.CurrentLevel.downloadOnly);
                uiTexture.mainTexture = mainTexture;
				if (mainTexture == null) {
					Debug.LogError("Did not load " + assetName);
				}
                if (applyCustomOffset)
                {
                    // Offset becomes the rect's x,y and scale its width,height. For example,
                    // offset (0.1,0) with scale (0.8,1) shows the middle 80% horizontally.
                    uiTexture.uvRect = new Rect(textureUVOffset.x, textureUVOffset.y, textureUVScale.x, textureUVScale.y);
                }
            }
		}
	}
}
