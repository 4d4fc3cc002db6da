/*
 * Awake checks that a current GameColorTheme exists and logs an error with the object and game
 * names when there is none.
 */
using UnityEngine;

public class SetTextureFromGUIScheme : MonoBehaviour
{
	[SerializeField]
	private Texture currentTexture;
	
	[SerializeField]
	private bool makePixelPerfect = false;
	
	void Awake() {
		GameColorTheme currentColorScheme = GameColorTheme.currentGameColorTheme;

		if (currentColorScheme == null) {
			Debug.LogError("No current color scheme for " + gameObject.name + " in game " + App.Config.gamePathName);
			return;
		}
	}
}
