/*
 * Exposes this object's required UISprite, looked up once and cached.
 */
using UnityEngine;

[RequireComponent (typeof (UISprite))]
public class ScriptedSprite : MonoBehaviour
{
	private UISprite sprite;
	
	public UISprite SpriteComponent
	{
		get
		{
			if(null == sprite)
			{
				sprite = GetComponent<UISprite>();
			}
			return sprite;
		}
	}
}
