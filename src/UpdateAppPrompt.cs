using UnityEngine;

public class UpdateAppPrompt : MonoBehaviour
{
	private static UpdateAppPrompt _Instance = null;

	private string Url = string.Empty;
	[SerializeField]
	protected UILabel message;
	[SerializeField]
	protected UILabel clickButton;
	[SerializeField]
	UIButtonActivate _closeButton; // To hide on web builds
	protected UIButtonActivate closeButton
	{
		get
		{
			if (null == _closeButton)
			{
				_closeButton = GetComponentInChildren<UIButtonActivate>(); // "This shouldn't be necessary, but somehow the parent object of the close button is sometimes deactivating!
				if (null == _closeButton) Debug.LogError("Hotfix way of finding close button has failed for some reason. Investigate UpdateAppPrompt window hierarchy.");
				else if (_closeButton.state) Debug.LogWarning("Hotfix way of finding close button has likely found the wrong UIButtonActivate. Investigate UpdateAppPrompt window hierarchy.");
			}
			return _closeButton;
		}
	}

	public static UpdateAppPrompt Instance
	{
		get
		{
			if (null == _Instance)
			{
				_Instance = ConnectionlessPopupManager.GetWindow<UpdateAppPrompt>();
			}
			
			return _Instance;
		}
	}

	public static void Show(string message, string button, string url, bool hideCloseButton = false)
	{
		if (null == Instance) return;
		Instance.Url = url;
		Instance.message.text = message;
		Instance.clickButton.text = button;
		ConnectionlessPopupManager.EnableWindow<UpdateAppPrompt>(128);
		NGUITools.SetActive(ConnectionlessPopupManager.GetWindow<UpdateAppPrompt>().closeButton.gameObject, !hideCloseButton);
	}

	public void updateClicked()
	{
		Application.OpenURL(Url);
		//Don't shut down if the close button isn't there.
		//On some builds we don't want the user to be able to leave this window,
		//otherwise they will go on without updating.
		if (closeButton.gameObject.activeInHierarchy)
		{
			NGUITools.SetActive(UpdateAppPrompt.Instance.gameObject, false);
		}
	}
}
