/*
 * Hides the object some delay after a spin ends and can show it again when the next spin starts.
 * OnSpinEnded schedules a delayed Hide. OnSpinStarted may Show the object, or Hide it at once
 * while auto-spin is active. SetVisible applies the change in the way hideType selects.
 */
using UnityEngine;

/// <summary>
/// Script to hide something on spin end. Works with three methods: toggles active state of gameObject, 
/// sets widget.alpha to 0, or fades the alpha out.
/// </summary>
public class HideOnSpinFinished : MonoBehaviour
{
	public enum HideType
	{
		HideByAlpha,
		HideByActive,
		HideByFadeAlpha,
	}
	public HideType hideType;
	public bool onSpinEnd = true;
	public bool onSpinEndEarly;
	public float delay;
	public float fadeTime = 1.0f;
	public bool showOnSpinStart;
	public bool hideDuringAutoSpin;

	UIWidget widget;
	UIPanel panel; 
	private float originalAlpha = 1f;

	void Awake()
	{
		widget = gameObject.GetComponent(typeof(UIWidget)) as UIWidget;
		if (widget)
		{
			originalAlpha = widget.alpha;
		}
		panel = gameObject.GetComponent<UIPanel>();
		if (panel)
		{
			originalAlpha = panel.alpha;
		}

	}
	
	void Start () 
	{ 
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
	}


	void OnSpinStarted()
	{	
		if (showOnSpinStart)
		{
			Show();
		}
		
		// This runs after the Show above, so during auto-spin the hide wins over showOnSpinStart.
		if (hideDuringAutoSpin)
		{
			if (ButtonAutoSpin.Instance != null && ButtonAutoSpin.Instance.autoSpinActive)
			{
				Hide();
			}
		}
	}
	
	void OnSpinEnded(Notification notification)
	{
		if (onSpinEnd || onSpinEndEarly)
		{
			// Cancels every pending Invoke on this component, so a second spin end restarts the
			// delay instead of queuing another Hide.
			CancelInvoke();
			// Hide is invoked by its name as a string, so renaming the method breaks this delayed
			// call.
			Invoke("Hide", delay);
		}
	}

	void Hide()
	{
		SetVisible(false);
	}

	void Show()
	{
		SetVisible(true);
	}

	void SetVisible(bool state)
	{
		float alpha = 0f;
		if (state)
			alpha = 1f;

		if (hideType == HideType.HideByAlpha)
		{
			if (widget)
			{
				widget.alpha = alpha;
			}
			else if(panel)
			{
				panel.alpha = alpha;
			}
		}
		else if (hideType == HideType.HideByFadeAlpha)
		{
			TweenAlpha.Begin(gameObject, fadeTime, alpha);
		}
		else if (hideType == HideType.HideByActive)
		{			
			NGUITools.SetActive(gameObject, state);			
		}
	}
}
