using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's analytics. Every event is recorded to the log with its parameters; no analytics
/// service is called. The currency events that the currencyTracker knows add up the amounts they
/// carry.
/// </summary>
public class Tracker
{
	public readonly CurrencyTracker currencyTracker = new CurrencyTracker();

	/// <summary>
	/// Declares an event that the game will track, with the parameters it always carries (or null).
	/// </summary>
	public void AddEvent(string eventName, object defaultParameters)
	{
		Debug.Log("Tracker: registered " + eventName + (defaultParameters != null ? " " + defaultParameters : string.Empty));
	}

	public void track(string eventName)
	{
		track(eventName, null, false);
	}

	public void track(string eventName, Dictionary<string, object> parameters)
	{
		track(eventName, parameters, false);
	}

	public void track(string eventName, string parameterName, object value)
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add(parameterName, value);
		track(eventName, parameters, false);
	}

	public void track(string eventName, Dictionary<string, object> parameters, bool timed)
	{
		string text = "Tracker: " + eventName;
		if (parameters != null)
		{
			foreach (KeyValuePair<string, object> parameter in parameters)
			{
				text += " " + parameter.Key + "=" + parameter.Value;
			}
		}
		if (timed)
		{
			text += " (timed)";
		}
		Debug.Log(text);
		currencyTracker.Track(eventName, parameters);
	}
}
