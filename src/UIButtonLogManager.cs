/*
 * Turns UIButtonLog presses into tracker events named with the "UIButtonLog_" prefix plus the
 * object name. Buttons that register before Init are buffered and declared to the tracker once
 * Init supplies one; later ones are declared at once. TrackPress sends through App.Tracker, which
 * is separate from the tracker given to Init.
 */
using UnityEngine;
using System.Collections.Generic;

public static class UIButtonLogManager
{
	/// <summary>
	/// Constant false, so Log never writes anything.
	/// </summary>
	private const bool LOGGING = false;

	private const string EVENT_PREFIX = "UIButtonLog_";

	private static List<UIButtonLog> _preRegistrationButtons = new List<UIButtonLog>();

	private static Tracker _tracker = null;

	public static void Init(Tracker tracker)
	{
		Log("UIButtonLogManager::Init - " + tracker.GetType().ToString());
		_tracker = tracker;

		// The buffer is not cleared, so a second Init call declares the same buttons again.
		foreach (UIButtonLog button in _preRegistrationButtons)
		{
			RegisterEvent(button);
		}
	}

	public static void Register(UIButtonLog button)
	{
		Log("UIButtonLogManager::Register - " + button.gameObject.name);
		if (_tracker == null)
		{
			// The Contains check stops a button that registers twice from being buffered twice.
			if (!_preRegistrationButtons.Contains(button))
			{
				_preRegistrationButtons.Add(button);
			}
		}
		else
		{
			RegisterEvent(button);
		}
	}

	private static void RegisterEvent(UIButtonLog button)
	{
		Log("UIButtonLogManager::RegisterEvent - " + button.gameObject.name);
		_tracker.AddEvent(EVENT_PREFIX + button.gameObject.name, null);
	}

	public static void TrackPress(UIButtonLog button)
	{

		Dictionary<string, object> eventData = new Dictionary<string, object>();
		
		eventData.Add("Enabled", button.isEnabled);

		// A label on the button itself takes priority over one found in its children.
		if (button.GetComponent<UILabel>() != null)
		{
			eventData.Add("Label", button.GetComponent<UILabel>().text);
		}
		else if (button.GetComponentInChildren<UILabel>() != null)
		{
			eventData.Add("Label", button.GetComponentInChildren<UILabel>().text);
		}

		string eventDataString = string.Empty;
		foreach (KeyValuePair<string, object> entry in eventData)
		{
			eventDataString += entry.Key + ": " + entry.Value + ", ";
		}

		// Trims the trailing ", ", turning "Enabled: True, Label: Play, " into "Enabled: True,
		// Label: Play". The "Enabled" entry guarantees the string is long enough to trim.
		eventDataString = eventDataString.Substring(0, (eventDataString.Length - 2));

		Log("UIButtonLogManager::TrackPress - " + button.gameObject.name + "(" + eventDataString + ")");

		if(App.Tracker != null)
		{
			App.Tracker.track(EVENT_PREFIX + button.gameObject.name, eventData);
		}
	}

	private static void Log(string message)
	{
		if (LOGGING) { Debug.Log(message); }
	}
}
