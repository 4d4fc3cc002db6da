/*
 * Fades the sprite out when a spin starts and back in when it ends, using NGUI TweenAlpha.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class ToggleSpriteOnSpin : MonoBehaviour
{
	private UISprite sprite;
	private bool toggled;
	private float originalAlpha = 1.0f;
	
	/// <summary>
	/// Both values are used as tween durations in seconds.
	/// </summary>
	public float fadeInSpeed = 0.7f;
	public float fadeOutSpeed = 0.3f;
	
	// Use this for initialization
	public void Start ()
	{		
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		sprite = gameObject.GetComponent(typeof(UISprite)) as UISprite;
		// The alpha read at Start is the value restored after each spin.
		originalAlpha = sprite.color.a;
	}

	public void Update()
	{

	}
	
	public void OnSpinStarted (Notification notification)
	{
	    TweenAlpha.Begin(sprite.gameObject, fadeOutSpeed, 0);
	}
	
	public void OnSpinEnded(Notification notification)
	{
		TweenAlpha.Begin(sprite.gameObject, fadeInSpeed, originalAlpha);
	}
}
