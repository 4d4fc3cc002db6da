/*
 * Forwards clicks on this object by sending OnClick to the first ButtonBackToMenu found at Start,
 * so both start the same return to the menu.
 */
using UnityEngine;

public class ButtonBackToMenuClickForwarder : MonoBehaviour
{
	private ButtonBackToMenu backToMenu;

	private void Start()
	{
		backToMenu = Object.FindObjectOfType(typeof(ButtonBackToMenu)) as ButtonBackToMenu;
	}

	private void OnClick()
	{
		backToMenu.gameObject.SendMessage("OnClick");
	}
}
