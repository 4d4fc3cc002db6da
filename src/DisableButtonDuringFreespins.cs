/*
 * Disables its UIButton while free spins run, re-enabling on the free-spin end notification.
 * OnEnable rechecks the machine's next token, since notifications aren't seen while inactive.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class DisableButtonDuringFreespins : MonoBehaviour {
	private UIButton button;

	// Use this for initialization
	void Awake () {
		button = gameObject.GetComponent<UIButton>();
		NotificationCenter.DefaultCenter.AddObserver(this, "OnFreeSpinsStart");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnFreeSpinsEnd");
	}
	
	void OnEnable() {
		if(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.NextToken() == SlotMachine.SpinType.FREESPIN) {
			button.isEnabled = false;
		} else {
			button.isEnabled = true;
		}
	}
	
	void OnFreeSpinsStart() {
		button.isEnabled = false;
	}
	
	void OnFreeSpinsEnd() {
		button.isEnabled = true;
	}
}
