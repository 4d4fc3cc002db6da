/*
 * Keeps a target active exactly when high-roller mode equals the state flag, applying this at
 * start and again after a delay whenever the high-roller change notification arrives.
 */
using UnityEngine;

public class ActivateBasedOnHighRoller : MonoBehaviour
{
	public
	GameObject		target;

	public
	bool			state;

	public
	float			delay;

	public
	float			showDelay;

	public
	float			hideDelay;

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnHighRollerChange");
	}

	// Use this for initialization
	void Start ()
	{
		Change();
	}

	void OnHighRollerChange()
	{
		CancelInvoke();
		// Uses showDelay when the target is about to appear and hideDelay when it is about to
		// disappear; cancelling first means only the latest toggle takes effect.
		Invoke("Change", HighRollerManager.isEnabled
				? (state ? showDelay : hideDelay)
				: (state ? hideDelay : showDelay));
	}

	void Change()
	{
		NGUITools.SetActive(target.gameObject, HighRollerManager.isEnabled ? state : !state);
	}
}
