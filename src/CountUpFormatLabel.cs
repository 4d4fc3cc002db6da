using UnityEngine;
using System.Collections;

/// <summary>
/// Produces a traveling scoreboard counter for a UILabel showing text
/// Produces countdown to zero if counting down
/// </summary>

public class CountUpFormatLabel : MonoBehaviour
{
	[SerializeField]private UILabel uiLabel;
	public float startDelay;
	public decimal startValue;				//Initial score
	public decimal targetValue;    			//Final score to count to
	public bool disableAfterFinished;
	
	[SerializeField]private bool countUpOnEnable=true;
	public float countDuration=2.0f;	    //The duration of the score counter
	public string prefixString=string.Empty; //Prepend character for visuals
	public string formatString=string.Empty;		//notice for currency use ###,###,###,###,###,###,##0
	public string suffixString=string.Empty; //Append character for visuals
	public iTween.EaseType easeType = iTween.EaseType.easeInOutExpo;
	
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
	
	void Update ()
	{	
	}
	
	IEnumerator waitSetText( decimal val )
	{
		yield return new WaitForSeconds( startDelay );
		LabelScoreCounter( val );
	}
	
	/// <summary>
	/// Produces a traveling scoreboard counter for a UILabel showing text
	/// Example: SetText(100.0); - Will run the scoreboard counter from the current value to 100.
	/// Example2: SetText(0.0); - Will run the scoreboard counter from current stats to zero.
	/// </summary>
	public void SetText( decimal val, bool instant=false )
	{
		StopAllCoroutines();
		iTween.Stop( gameObject );
		
		if( instant )
		{
			UiLabel.text = prefixString + val.ToString( this.formatString ) + suffixString;
			startValue = val;
			return;
		}
		
		StartCoroutine( waitSetText( val ) );
	}
	
	
	public void SetText( decimal target, decimal newStartValue )
	{
		
		StopAllCoroutines();
		
		iTween.Stop( gameObject );
		UpdateCoinLabel( ( double ) newStartValue );
		
		startValue = newStartValue;
		StartCoroutine( waitSetText( target ) );
	}
	
	private void UpdateCoinLabel( double startValue )
	{
		UiLabel.text = prefixString + startValue.ToString( formatString ) + suffixString;		

	}
	
	private void LabelScoreCounter( decimal targetValue )
	{		
		// start the counting animation on labelText
		Hashtable itweenArgs = 
			new Hashtable {
				{ "from",               ( double ) startValue },
				{ "to",                 ( double ) targetValue },
				{ "onupdatetarget",     gameObject },
				{ "onupdateparams",     ( double ) startValue },
				{ "onupdate",           "UpdateCoinLabel" },
				{ "time",               countDuration },
				{ "EaseType",           easeType }
			};
		
		iTween.ValueTo( gameObject, itweenArgs );
				
		// set the current score to the target score to maintain continuity 
		// in between counting actions
		startValue = targetValue;
	}
	
	public void OnEnable()
	{
		if( countUpOnEnable )
		{
			SetText( targetValue );
		} else
		{
			UiLabel.text = prefixString+targetValue.ToString( formatString )+suffixString;
		}
	}
}
