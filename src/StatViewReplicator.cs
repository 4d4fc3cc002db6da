/*
 * Makes and shows a copy of the scene's credits counter, the object tagged PlayerCreditsStatView,
 * under another parent. Init builds the copy once a source exists and is rerun by
 * SetStatViewActive, so callers need only that method. When screen position is matched, a scene
 * change rebuilds the copy. The copy starts hidden, loses its store buttons and can hold its
 * displayed value briefly while it appears.
 */
using UnityEngine;

public class StatViewReplicator : MonoBehaviour {

	public GameObject StatViewDuplicateParent;
	public bool matchStatScreenPosition;
	public bool holdDisplayValue;
	
	GameObject StatViewDuplicateObject;
	[System.NonSerialized] public CurrencyStatView StatViewDuplicate;
	
	WorldToScreenSpaceAnchor StatsViewAnchor;

	GameObject _currencyStatView;
	string sceneInitialized = string.Empty;
	bool initialized;
	GameObject CurrentSceneStatView {
		get {
			// The found object is cached until Unity destroys it, after which the tag is searched
			// again.
			if(null == _currencyStatView) {
				_currencyStatView = GameObject.FindGameObjectWithTag("PlayerCreditsStatView");
			}

			if(null == _currencyStatView) {
				return null;
			}
			
			return _currencyStatView;
		}
	}
		
	void Awake() {
		Init();
	}
	
	void Init() {
			
		// After a scene change a position-matched copy is rebuilt, but only if the new scene has a
		// counter; otherwise the old copy is kept.
		if(initialized && matchStatScreenPosition && sceneInitialized != Application.loadedLevelName) {
			if(null == CurrentSceneStatView) {
				return;
			}
			
			Destroy(StatViewDuplicateObject);
			StatsViewAnchor = null;
			initialized = false;
		}
		
		if(initialized) {
			return;
		}
		
		if(null == CurrentSceneStatView) {
			return;
		}
		
		// The clone is made beside the original, then moved under StatViewDuplicateParent (this
		// object when unset) with unit scale and that parent's layer and tag.
		StatViewDuplicateObject = NGUITools.AddChild(CurrentSceneStatView.transform.parent.gameObject, CurrentSceneStatView);
		
		if(null == StatViewDuplicateParent) {
			StatViewDuplicateParent = gameObject;
		}
		
		StatViewDuplicateObject.transform.parent = StatViewDuplicateParent.transform;
		StatViewDuplicateObject.transform.localScale = Vector3.one;
		NGUITools.SetLayer(StatViewDuplicateObject, StatViewDuplicateParent.layer);
		StatViewDuplicateObject.tag = StatViewDuplicateParent.tag;
		
		if(matchStatScreenPosition) {
			// The anchor maps the original's position from its camera to the copy's camera once,
			// with z dropped.
			Camera worldCamera = CurrentSceneStatView.transform.GetComponentInParent<Camera>();
			Camera screenCamera = StatViewDuplicateObject.transform.GetComponentInParent<Camera>();
			StatsViewAnchor = StatViewDuplicateObject.AddComponent<WorldToScreenSpaceAnchor>();
			StatsViewAnchor.anchorTo = CurrentSceneStatView.transform;
			StatsViewAnchor.screenCamera = screenCamera;
			StatsViewAnchor.worldCamera = worldCamera;
			StatsViewAnchor.ignoreZ = true;
			StatsViewAnchor.doOnce = true;
			StatViewDuplicateObject.transform.localPosition = new Vector3(StatViewDuplicateObject.transform.localPosition.x, StatViewDuplicateObject.transform.localPosition.y, 0);
		} else {
			StatViewDuplicateObject.transform.localPosition = Vector3.zero;
		}
			
		StatViewDuplicateObject.AddComponent<UIPanel>();
		StatViewDuplicate = StatViewDuplicateObject.GetComponent<CurrencyStatView>();
		StatViewDuplicate.SetHoldDisplayValue(holdDisplayValue);
		
		//Additionally, delete their store button (cause this is just a stat view duplicator!)
		ButtonOpenStore[] findButtons = StatViewDuplicateObject.GetComponentsInChildren<ButtonOpenStore>(true);
		if (findButtons != null && findButtons.Length>0)
		{
			for (int i=0;i<findButtons.Length;i++)
			{
				NGUITools.Destroy(findButtons[i].gameObject);
			}
		}
		
		NGUITools.SetActive(StatViewDuplicateObject, false);
		initialized = true;
		sceneInitialized = Application.loadedLevelName;
	}

	public void SetStatViewActive(bool active, bool holdValueBeforeEnable = false) {
		Init();
		
		if(null == StatViewDuplicateObject) {
			return;
		}
		
		if(null != StatsViewAnchor) {
			// The anchor runs only while its target still exists.
			StatsViewAnchor.enabled = null != StatsViewAnchor.anchorTo;
			StatsViewAnchor.doOnce = null != StatsViewAnchor.anchorTo;
		}
		
		// Holding the value while enabling freezes the displayed number, which is released 0.15
		// seconds later.
		if(holdValueBeforeEnable) {
			StatViewDuplicate.SetHoldDisplayValue(true);
		}
		
		NGUITools.SetActive(StatViewDuplicateObject, active);
		
		if(holdValueBeforeEnable) {
			Invoke("DelayedUnSetHoldDisplayValue", .15f);
		}
	}
	
	void DelayedUnSetHoldDisplayValue() {
		StatViewDuplicate.SetHoldDisplayValue(false);
	}
	
	void OnDisable() {
		// CancelInvoke drops a pending release, so the hold is cleared directly below.
		// SetStatViewActive then runs Init, so disabling can still build a hidden copy.
		CancelInvoke();
		
		// We have used the holdDisplayValue in the past, but when we go between pages this prevents
		// the duplicate credits counter from showing up (this results in a white page and no HUD in traveling between
		// pages)...The value will reset if it being used later so we should execute this code no matter what.
		if(null != StatViewDuplicate) {
			StatViewDuplicate.SetHoldDisplayValue(false);
		}
		
		SetStatViewActive(false, false);
	}
}
