/*
 * Each time the object is enabled, applies the stored alpha to whichever NGUI panel, sprite,
 * texture or label components it carries, skipping missing ones.
 */
using UnityEngine;

public class SetAlpha : MonoBehaviour {

	[SerializeField]
	private float alpha = 1f;
	private GameObject go = null;
	
	void OnEnable()
	{
		UIPanel panel = this.gameObject.GetComponent<UIPanel>();
		if(panel) panel.alpha = alpha;
		UISprite sprite = this.gameObject.GetComponent<UISprite>();
		if(sprite) sprite.alpha = alpha;
		UITexture texture = this.gameObject.GetComponent<UITexture>();
		if(texture) texture.alpha = alpha;
		UILabel label = this.gameObject.GetComponent<UILabel>();
		if(label) label.alpha = alpha;
	}
}
