using UnityEngine;

/// <summary>
/// Asks whether to leave the game. Its yes button is a QuitGameButton; no closes the popup.
/// </summary>
public class QuitConfirmPopup : MonoBehaviour
{
	//called from the no button
	private void Cancel()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
