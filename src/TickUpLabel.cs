/*
 * Animates a UILabel's number toward a target. TickTo stores the target, format and mode, and
 * StartTickTo either starts the CountUp coroutine or sets the text at once. CountUp advances
 * currentValue each frame until it reaches the target. A request made while the object is inactive
 * is kept, and OnEnable starts it.
 */
using UnityEngine;
using System.Collections;
using System;

[RequireComponent(typeof(UILabel))]
public class TickUpLabel : MonoBehaviour
{
	[SerializeField] private string prefix = string.Empty;
	[SerializeField] private string suffix = string.Empty;
	
	public enum TickOptions
	{
		TickTo,
		TickUpOnly,
		TickDownOnly,
		Instant
	}
	
	TickOptions tickOptions = TickOptions.TickUpOnly;

	decimal currentValue;
	decimal targetValue;
	string format = "#,##0";
	[SerializeField] private float countDuration = 2.0f;
	float delay = 0.0f;
	
	public bool useMetricDisplay = false;
		
	private UILabel _Label;
	UILabel Label
	{
		get 
		{
			if (null == _Label) _Label = GetComponent<UILabel>();
			return _Label;
		}
	}

	private float CountUpStartTime;
	private float CountUpEndTime;
	
	float ScaledTickDuration
	{
		get	
		{
			// Short gaps count faster: with countDuration 2, a gap of 50 takes 0.5 s, a gap of 500
			// takes 2 s, and no count is shorter than 0.1 s.
			float modifier = System.Math.Abs(targetValue - currentValue) < 100m ? 0.25f : 1f;
			return Math.Max(countDuration * modifier, 0.1f);
		}
	}
	
	void OnEnable()
	{
		if (currentValue != targetValue)
		{
			StartTickTo();
		}
	}

	public void TickTo(decimal toValue, string numberFormat, TickOptions options = TickOptions.TickUpOnly)
	{
		targetValue = toValue;
		format = numberFormat;
		tickOptions = options;
		StartTickTo();
	}

	public void TickTo(decimal toValue, string numberFormat, float startDelay, TickOptions options = TickOptions.TickUpOnly)
	{
	 	delay = startDelay;
		TickTo(toValue, numberFormat, options);
	}

	public void TickTo(decimal toValue, decimal fromValue, string numberFormat, float startDelay, TickOptions options = TickOptions.TickUpOnly)
	{
		SetText(fromValue, numberFormat);
		delay = startDelay;
		TickTo(toValue, numberFormat, options);
	}

	void StartTickTo()
	{
		if(!this.gameObject.activeInHierarchy)
		{
			return;
		}
		
		switch(tickOptions)
		{
		case TickOptions.TickTo:
			// Stopping the running count lets a new target restart from wherever currentValue had
			// reached.
			StopAllCoroutines();
			StartCoroutine(CountUp(targetValue, format));
			break;
			
		case TickOptions.TickUpOnly:
			StopAllCoroutines();
			StartCoroutine(CountUp(targetValue, format));
			break;
			
		case TickOptions.Instant:
			SetText(targetValue, format);
			break;
			
		// TickDownOnly reaches this branch and only logs.
		default:
			Debug.LogError("TickOptions " + tickOptions + " not implemented yet.", gameObject);
			break;
		}
	}
		
	public void SetText(decimal targetValue, string numberFormat)
	{
		currentValue = targetValue;
		UpdateLabel(targetValue, numberFormat);
	}
	
	private void UpdateLabel(decimal targetValue, string numberFormat) 
	{
		// Both branches render the currentValue field, not the parameter, so callers set
		// currentValue first; metric display ignores numberFormat.
		if (!this.useMetricDisplay)
		{
			Label.text = prefix + currentValue.ToString(numberFormat) + suffix;	
		}
		else
		{
			Label.text = prefix + MetricSystem.ConvertCurrencyToMetric(currentValue) + suffix;
		}
	}

	IEnumerator CountUp(decimal targetValue, string numberFormat)
	{
		CountUpStartTime = Time.time;
		CountUpEndTime = CountUpStartTime + this.delay + ScaledTickDuration;
		
		if(delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}

		// Despite the name this is units per second, scaled by deltaTime below: counting 0 to 1000
		// over 2 s adds 500 per second.
		decimal incrementPerFrame = (targetValue - currentValue) / (decimal)ScaledTickDuration;
		// A target at or below currentValue skips the loop and is set directly; an overshoot on
		// the last frame is snapped back below.
		while(currentValue < targetValue)
		{
			currentValue += incrementPerFrame * (decimal)Time.deltaTime;
			UpdateLabel(currentValue, numberFormat);
			yield return null;
		}
		
		currentValue = targetValue;
		delay = 0;
		CountUpStartTime = 0.0f;
		CountUpEndTime = 0.0f;
		UpdateLabel(targetValue, numberFormat);
	}
		
	public float GetCountUpTimeLeft()
	{
			// The end time includes the delay and is zeroed on completion, so this returns 0 once
			// the count ends.
			return Math.Max(0f, CountUpEndTime - Time.time);
	}
}
