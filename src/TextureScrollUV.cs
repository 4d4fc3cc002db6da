/*
 * Scrolls this renderer's main texture offset by scrollSpeed units per second; each axis snaps
 * back to 0 at ±1, e.g. a speed of 0.5 wraps every 2 seconds.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class TextureScrollUV : MonoBehaviour
{
	private Vector2 currentUV;
	public Vector2 scrollSpeed;
	
	void Start()
	{
		
	}
	
	public void Update()
	{
		currentUV.x += Time.deltaTime * scrollSpeed.x;
		currentUV.y += Time.deltaTime * scrollSpeed.y;
		if(currentUV.x <= -1 || currentUV.x >= 1) currentUV.x = 0;
		if(currentUV.y <= -1 || currentUV.y >= 1) currentUV.y = 0;
		renderer.material.mainTextureOffset = currentUV;
	}
}
