/*
 * Shows a credits-gain message that hides itself once its longest tween has had time to run, and
 * clears the extra message text when hidden.
 */
using UnityEngine;

public class CreditsGainMessage : MonoBehaviour {
	public UILabel label;
	public UILabel extraMessage;
	
	[HideInInspector]
	public float duration = 1f;
	
	// Use this for initialization
	public void Awake ()
	{
		// Raises duration to the longest UITweener on this object or its children; for example,
		// tweens of 0.5 and 1.8 seconds give 1.8. It never drops below 1.
		UITweener[] tweens = transform.GetComponentsInChildren< UITweener >();
		
		for( int i = 0; i < tweens.Length; i++ )
		{
			if( tweens[ i ].duration > duration )
			{
				duration = tweens[ i ].duration;
			}
		}
		
		if( extraMessage != null )
		{
			extraMessage.text = string.Empty;
		}
	}
	
	public void OnEnable()
	{
		// Cancelling first makes each re-enable restart the hide timer instead of stacking hides.
		CancelInvoke();
		Invoke( "HideSelf", duration );
	}
	
	private void HideSelf()
	{
		NGUITools.SetActive( gameObject, false );
		
		if( extraMessage != null )
		{
			extraMessage.text = string.Empty;
		}
	}
	
	public void SetValue( float val )
	{
		label.text = val.ToString( SlotsLiteGame.numberFormat );
	}
	
	public void SetExtraMessage( string msg )
	{
		if( extraMessage != null )
		{
			extraMessage.text = msg;
		}
	}
	
	public void close()
	{
		NGUITools.SetActive(this.gameObject, false);
	}
}
