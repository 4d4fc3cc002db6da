/*
 * Forwards a configured method name through SendMessage; a missing receiver raises no error.
 */
using UnityEngine;

public class ConnectionlessPopupFunctionCall : MonoBehaviour {

	[SerializeField] string functionName;

	public void DoFunctionCall() {
		gameObject.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}
}
