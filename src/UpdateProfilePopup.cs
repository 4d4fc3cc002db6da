using UnityEngine;

/// <summary>
/// Asks a player still named "Player" to pick a name. The name field sends its text to
/// OnNameInput; the save button stores it in the player's profile.
/// </summary>
public class UpdateProfilePopup : MonoBehaviour
{
	[SerializeField] private UILabel nameInputLabel;

	private string profileName = string.Empty;

	private void OnEnable()
	{
		profileName = string.Empty;
		nameInputLabel.text = App.Player.Properties.profile_name;
	}

	public void OnNameInput(string input)
	{
		profileName = input.Trim();
	}

	//called from the save button
	private void Save()
	{
		if (profileName.Length == 0)
		{
			return;
		}
		App.Player.Properties.profile_name = profileName;
		App.Player.SaveState();
		NGUITools.SetActive(gameObject, false);
	}

	//called from the close button
	private void Close()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
