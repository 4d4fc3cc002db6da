/*
 * Toggles auto spin from a checkbox click. Starting or cancelling flips autoSpinActive, informs
 * SlotsLiteGame, swaps the on and off visuals and plays a sound. The checkbox ignores clicks for
 * the first second after Start. Pausing the app or an OnStoreOpened notification cancels an active
 * auto spin.
 */
using UnityEngine;

#pragma warning disable 0108
[RequireComponent(typeof(UICheckbox))]
public class ButtonAutoSpin : MonoBehaviour
{
	private UICheckbox checkbox;

	public Transform showWhenOn;

	public Transform showWhenOff;

	[HideInInspector]
	public bool autoSpinActive;

	private static ButtonAutoSpin mInstance = null;

	/// <summary>
	/// Returns the cached instance or searches the scene for one; Start also sets the cache.
	/// </summary>
	public static ButtonAutoSpin Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = (ButtonAutoSpin)Object.FindObjectOfType(typeof(ButtonAutoSpin));
				if (mInstance == null)
				{
					Debug.LogWarning("ButtonAutoSpin is not in the scene and something is trying to access it.");
				}
			}
			return mInstance;
		}
	}

	private void Awake()
	{
		// Registered in Awake, so store notifications are received even before Start runs.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnStoreOpened");
	}

	private void Start()
	{
		mInstance = this;
		checkbox = base.gameObject.GetComponent<UICheckbox>();
		// The collider stays off until enableCheckbox runs 1 s later, so earlier taps are ignored.
		checkbox.collider.enabled = false;
		Invoke("enableCheckbox", 1f);
		UIEventListener.Get(checkbox.gameObject).onClick += onClicked;
		autoSpinActive = false;
		RefreshCheckboxLabel();
	}

	public void enableCheckbox()
	{
		checkbox.collider.enabled = true;
	}

	public void disableCheckbox()
	{
		checkbox.collider.enabled = false;
	}

	private void onClicked(GameObject sender)
	{
		if (!autoSpinActive)
		{
			StartAutoSpin();
		}
		else
		{
			CancelAutoSpin();
		}
	}

	public void StartAutoSpin()
	{
		autoSpinActive = true;
		SlotsLiteGame.StartAutoSpin();
		RefreshCheckboxLabel();
		SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.controls.autoSpinStart, "UI");
	}

	public void CancelAutoSpin()
	{
		autoSpinActive = false;
		SlotsLiteGame.StopAutoSpin();
		// CancelInvoke cancels every pending Invoke on this component, including a pending
		// enableCheckbox.
		CancelInvoke();
		// Stopping by name affects only coroutines that were started with the string overload
		// under that name.
		StopCoroutine("SpinAgainWhenReady");
		RefreshCheckboxLabel();
		SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.controls.autoSpinStop, "UI");
	}

	private void RefreshCheckboxLabel()
	{
		NGUITools.SetActive(showWhenOn.gameObject, autoSpinActive);
		NGUITools.SetActive(showWhenOff.gameObject, !autoSpinActive);
	}

	private void Spin()
	{
		Debug.LogError("Todo implment spin here?");
	}

	private void ShowAutoIsActive()
	{
		GoTweenConfig goTweenConfig = new GoTweenConfig().shake(new Vector3(0.25f, 1f, 0f), GoShakeType.Position, 1, true);
		Go.to(base.transform, 0.2f, goTweenConfig);
	}

	private void OnApplicationPause()
	{
		if (autoSpinActive)
		{
			CancelAutoSpin();
		}
	}

	private void OnStoreOpened()
	{
		if (autoSpinActive)
		{
			CancelAutoSpin();
		}
	}
}
