/*
 * Speeds up the global Time.timeScale from a UI control, chosen by timeChangeStyle: either one
 * tween to timeScale on the first click, or timeScale held only while the control is pressed.
 */
using UnityEngine;

public class SpeedUpTimeOnClick : MonoBehaviour 
{
	public enum TimeChangeStyle
	{
		OnClick, // ramp up (ease into) time change - set the changeDuration variable for that
		WhilePressing // immediately play at time change
	}
	
	bool clickedAlready = false;
	float m_currentTimeScale = 1.0f;
	
	public float currentTimeScale { get {return m_currentTimeScale;}
		set { m_currentTimeScale = value;} }
	
	public bool onlyActivateOncePerSession = false;
	/// <summary>
	/// Static, so it is shared by every instance: once any instance has been enabled, others set to
	/// onlyActivateOncePerSession hide themselves on enable.
	/// </summary>
	public static bool alreadyEnabledThisSession = false;
	
	public TimeChangeStyle timeChangeStyle = TimeChangeStyle.OnClick;
	
	[Tooltip("TimeScale to change to")]
	public float timeScale = 8.0f;
	
	[Tooltip("The gradual ramp up time (How long the time change will take to happen) - only applies to OnClick")]
	public float changeDuration = 0.08f;
	
	void OnEnable()
	{
		if(onlyActivateOncePerSession && alreadyEnabledThisSession)
		{
			NGUITools.SetActive(this.gameObject, false);
		}
		alreadyEnabledThisSession = true;
	}
	
	void OnClick()
	{
		if(timeChangeStyle != TimeChangeStyle.OnClick) return;
		
		if(clickedAlready) return;
		
		Debug.LogError("Changing time scale to "+timeScale);
		clickedAlready = true;
		
		// The tween finds the property by the name "currentTimeScale", and onUpdate copies each
		// step into Time.timeScale, e.g. easing from 1 to 8 over 0.08 s.
		var config = new GoTweenConfig()
            .floatProp( "currentTimeScale", timeScale)
            .onUpdate( action => UpdateTimeScale() );
		
		Go.to( this, changeDuration, config );
	}
	
	void OnPress(bool isDown)
	{
		if(timeChangeStyle != TimeChangeStyle.WhilePressing) return;
		
		if(isDown)
		{
			Time.timeScale = timeScale;
		}
		else
		{
			// Scheduled by method name, so renaming ResetTimeScale breaks the release;
			// CancelInvoke first drops any reset still pending.
			CancelInvoke();
			Invoke("ResetTimeScale", 0.01f);
		}
	}
	
	void ResetTimeScale()
	{
		Time.timeScale = 1.0f;
	}

	void UpdateTimeScale()
	{
		Time.timeScale = m_currentTimeScale;
	}
}
