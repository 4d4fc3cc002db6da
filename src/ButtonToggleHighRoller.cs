/*
 * Clicking this object toggles high-roller mode on the first HighRollerManager that Awake found in
 * the scene.
 */
using UnityEngine;

public class ButtonToggleHighRoller : MonoBehaviour {
	private HighRollerManager highRollerManager;
	void Awake () {
		highRollerManager = FindObjectOfType( typeof( HighRollerManager ) ) as HighRollerManager;
	}
	
	void OnClick () {
		highRollerManager.ToggleHighRollerMode();
	}
}
