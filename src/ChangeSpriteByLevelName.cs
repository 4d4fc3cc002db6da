/*
 * On Awake, swaps the required UISprite's sprite name when an override entry's level name matches
 * the current level, ignoring case.
 */
using UnityEngine;

[RequireComponent( typeof( UISprite ) ) ]
public class ChangeSpriteByLevelName : MonoBehaviour
{
	[System.Serializable]
	public class SpriteNameOverrideDef
	{
		public string levelName = "LevelName";
		public string spriteName = "sprite_alternate";
	}
	
	public SpriteNameOverrideDef[] spriteNameOverrides;
	
	private UISprite sprite;
	
	// Use this for initialization
	public void Awake ()
	{
		sprite = this.gameObject.GetComponent<UISprite>();
		
		// Every entry is checked without breaking, so when several entries match, the last match
		// in the array wins.
		foreach( SpriteNameOverrideDef def in spriteNameOverrides )
		{
			if(def.levelName.ToLower() == LevelManager.currentLevelName.ToLower())
			{
				sprite.spriteName = def.spriteName;
			}
		}
	}
	
}
