using UnityEngine;
using System.Collections;

/// <summary>
/// Produces a traveling scoreboard counter for a UILabel showing text
/// </summary>

public class CountUpLabel : MonoBehaviour
{
	[SerializeField]private UILabel uiLabel;
	public float startDelay;
	public decimal startValue;				//Initial score
	public decimal targetValue;    			//Final score to count to
	public bool disableAfterFinished;
	
	[SerializeField]private bool countUpOnEnable=true;
	public float countDuration=2.0f;	    //The duration of the score counter
	public string prefixString=string.Empty; //Prepend character for visuals
	public string suffixString=string.Empty; //Append character for visuals
	
	public UILabel UiLabel
	{
		get
		{
			if ( null == uiLabel )
			{
				uiLabel = gameObject.GetComponent<UILabel>();
				if ( uiLabel == null )
				{
					uiLabel = gameObject.AddComponent<UILabel>();
				}
			}
			return uiLabel;
		}
	}
		
	public decimal mStartValue
	{
		get
		{
			return startValue;
		}
		set
		{
			startValue = value;
		}
	}
	
	public void OnEnable()
	{
		if( countUpOnEnable )
		{
			SetText( targetValue );
		} else
		{
			UiLabel.text = prefixString+targetValue.ToString( SlotsLiteGame.numberFormat )+suffixString;
		}
	}
	
	
	IEnumerator waitSetText( decimal val )
	{
		yield return new WaitForSeconds( startDelay );
		LabelScoreCounter( val );
	}
	
	/// <summary>
	/// Produces a traveling scoreboard counter for a UILabel showing text
	/// Example: SetText(100.0); - Will run the scoreboard counter from the current value up to 100.
	/// </summary>
	public void SetText( decimal val)
	{
		//if gameObject not active... complain
		if(!gameObject.activeSelf)
		{
			Debug.LogWarning( "Coroutine couldn't start because the gameObject '" + gameObject.name + "' is inactive. Return out from function -- KT" );
			return;
		}
		
		StopAllCoroutines();
		StartCoroutine( waitSetText( val ) );
	}

	// Set Without Coroutine or Running Animation.
	public void SetTextInstant(decimal amt){
		startValue = amt;
		UpdateCoinLabel( amt );
	}
	
	public void SetText( decimal target, decimal countFromValue )
	{
		//if gameObject not active... complain
		if(!gameObject.activeSelf)
		{
			Debug.LogWarning( "Coroutine couldn't start because the gameObject '" + gameObject.name + "' is inactive. Return out from function -- KT" );
			return;
		}
		
		StopAllCoroutines();
		
		UpdateCoinLabel( countFromValue );
		
		startValue = countFromValue;
		StartCoroutine( waitSetText( target ) );
	}
	
	private void UpdateCoinLabel( decimal startValue )
	{
		UiLabel.text = prefixString + startValue.ToString( SlotsLiteGame.numberFormat ) + suffixString;		
	}
	
	private void LabelScoreCounter( decimal targetValue )
	{		
		StartCoroutine( CountUp( targetValue ) );
	}
	
	IEnumerator CountUp( decimal targetValue )
	{
		decimal incrementPerFrame = 0M;
		
		// counting up
		if( countDuration > 0f )
		{
			incrementPerFrame = ( targetValue - mStartValue ) / ( decimal ) countDuration;		
		} else
		{
			incrementPerFrame = 0;
			mStartValue = targetValue;
		}		
		
		while( mStartValue < targetValue )
		{
			mStartValue += ( incrementPerFrame * ( decimal ) Time.deltaTime );
			UpdateCoinLabel( mStartValue );		
			yield return null;
		}
		
		
		mStartValue = targetValue;
		UpdateCoinLabel( targetValue );
	}
}
