using UnityEngine;

/// <summary>
/// The dialog shown when the server can't be reached. A request is handed Action_Okay_Cancel as
/// what to do on failure: it queues this dialog with both its Okay and Cancel buttons, and either
/// button closes it.
/// </summary>
public class ConnectionlessDialogWindow : MonoBehaviour
{
	[SerializeField] private UILabel messageLabel;
	[SerializeField] private GameObject okayButton;
	[SerializeField] private GameObject cancelButton;

	public static void Action_Okay_Cancel()
	{
		ConnectionlessDialogWindow window = ConnectionlessPopupManager.EnableWindow<ConnectionlessDialogWindow>(WindowDepths.DEPTH_128, true);
		if (window == null)
		{
			return;
		}
		window.messageLabel.text = Localization.Localize("connection_error", "Could not connect to the server. Please try again later.");
		NGUITools.SetActive(window.okayButton, true);
		NGUITools.SetActive(window.cancelButton, true);
	}

	//called from the Okay and Cancel buttons
	private void Close()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
