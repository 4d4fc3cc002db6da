/*
 * Hides the object when a spin starts in one of three ways. It can zero the alpha on its UIWidget,
 * or on its UIPanel when there is no widget. It can instead fade alpha over fadeTime, or
 * deactivate the object. Registration and the component lookups both happen in Start.
 */
using UnityEngine;

public class HideOnSpinStart : MonoBehaviour 
{
	public enum HideType
	{
		HideByAlpha,
		HideByActive,
		HideByFadeAlpha,
	}
	public HideType hideType;
	public float delay;
	public float fadeTime = 1.0f;
	UIWidget widget;
	UIPanel panel; 
	private float originalAlpha = 1f;

	void Start () 
	{ 
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		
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


	void OnSpinStarted(Notification notification)
	{
		Hide();
	}

	void Hide()
	{
		SetVisible(false);
	}

	void Show()
	{
		SetVisible(true);
	}

	/// <summary>
	/// Shared by Hide and Show; only HideByFadeAlpha animates, and the other two types take effect
	/// immediately.
	/// </summary>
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
