/*
 * Calls the transform's SetActiveChildren with true while bet selection is unlocked, or while it
 * is locked when invert is set. It re-checks at Start, on each re-enable and at each spin end.
 */
using UnityEngine;
using com.ether.extension;

public class HideDuringBetLock : MonoBehaviour
{
	[Tooltip("Show during bet lock")]
	public bool invert;

	private bool firstEnable = true;

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
	}

	void Start () 
	{
		Refresh();
	}

	void OnEnable()
	{
		// The first enable is skipped because Start runs afterwards and refreshes anyway.
		if (!firstEnable)
			Refresh();

		firstEnable = false;
	}	

	void OnSpinEnded()
	{
		Refresh();
	}

	void Refresh()
	{	
		transform.SetActiveChildren(invert ? SlotsEngine.Instance.betSelectionLocked : !SlotsEngine.Instance.betSelectionLocked);
	}
}
