/*
 * Dispatches the named event from this object when it is clicked or toggled, locally or globally
 * depending on local; a toggle also passes its on state.
 */
using UnityEngine;
using Com.EpixCode.Util.Events;

public class OnClickDispatchEvent : MonoBehaviour
{
	[SerializeField] private string eventName;
	[SerializeField] private bool local = true;

	private void OnClick()
	{
		if (local)
		{
			gameObject.DispatchEvent(eventName);
		}
		else
		{
			gameObject.DispatchGlobalEvent(eventName);
		}
	}

	public void OnToggle(bool isOn)
	{
		if (local)
		{
			gameObject.DispatchEvent(eventName, isOn);
		}
		else
		{
			gameObject.DispatchGlobalEvent(eventName, isOn);
		}
	}
}
