/*
 * Scrolls the sibling UITexture's UV rect each frame by scrollSpeed units per second.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class UITextureScrollUV : MonoBehaviour
{
	public Vector2 scrollSpeed;    
	
	private UITexture texture;
	
 
	// Use this for initialization
	void Start ()
	{
		texture = this.gameObject.GetComponent(typeof(UITexture)) as UITexture;
	}
	
	public void Update()
	{
	    Rect UVrect = texture.uvRect;
	    UVrect.x += Time.deltaTime * scrollSpeed.x;
	    UVrect.y += Time.deltaTime * scrollSpeed.y;
	 
		// Offsets reaching ±1 snap back to 0, e.g. x at 0.99 plus 0.02 becomes 1.01 and resets to
		// 0.
		if(UVrect.x <= -1 || UVrect.x >= 1 )
			UVrect.x = 0;

		if(UVrect.y <= -1 || UVrect.y >= 1 )
			UVrect.y = 0;			
	    texture.uvRect = UVrect;
	}
}
