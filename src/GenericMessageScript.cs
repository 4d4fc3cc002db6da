/*
 * Sends a configured method call to eventReceiver with SendMessage, either when Fire is called or
 * on click when fireViaOnClick is set. The argument text is parsed as a float or an int, sent as a
 * string, or left out when empty.
 */
using UnityEngine;
using System;

public class GenericMessageScript : MonoBehaviour
{
	[SerializeField]
	private GameObject eventReceiver;

	[SerializeField] 
	private string methodName = string.Empty;
	
	[SerializeField]
	private string argumentValue;
	
	[SerializeField]
	private bool argumentIsInt = false;
	
	[SerializeField]
	private bool argumentIsFloat = false;

	[SerializeField]
	private SendMessageOptions messageOptions = SendMessageOptions.DontRequireReceiver;
	
	[SerializeField]
	private bool fireViaOnClick = false;
	
	private int iparse = -1;
	private float fparse;
	
	private void OnClick()
	{
		if (fireViaOnClick)
		{
			Fire();
		}
	}
	
	public void Fire()
	{
		// If both flags are set the message goes out twice, first with the float and then with the
		// int; a failed parse sends 0.
		if (argumentIsFloat)
		{
			Single.TryParse(argumentValue, out fparse);
			Debug.Log(fparse);
			eventReceiver.SendMessage(methodName, fparse, messageOptions);
		}
		
		if (argumentIsInt)
		{
			Int32.TryParse(argumentValue, out iparse);
			Debug.Log(iparse);
			eventReceiver.SendMessage(methodName, iparse, messageOptions);
		}
		
		if (!argumentIsInt && !argumentIsFloat)
		{
			if (string.IsNullOrEmpty(argumentValue))
			{
				eventReceiver.SendMessage(methodName, messageOptions);
			}
			else
			{
				eventReceiver.SendMessage(methodName, argumentValue, messageOptions);
			}
		}
	}
}
