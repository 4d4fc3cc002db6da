/*
 * Scales this object uniformly so that the UI root's manualHeight maps onto a reference height,
 * 1080 in landscape and 1920 in portrait; with manualHeight 960 in portrait, the scale is 0.5. The
 * scale is recomputed on the layout-change event (subscribed only in play mode), whenever
 * manualHeight changes, and when refreshNow is ticked, in the editor as well.
 */
using UnityEngine;
using Com.EpixCode.Util.Events;

[ExecuteInEditMode]
public class MonolithScalar : MonoBehaviour {
	
	public float height = 1080;
	public bool refreshNow = false;
	public float heightPortrait = 1920;
	
	UIRoot root;
	float cachedManualHeight;
	
	void Start () {
	
		root = NGUITools.GetRoot(gameObject).GetComponent<UIRoot>();
		if (Application.isPlaying)
			gameObject.AddEventListener("RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged);
		HandleOnLayoutChanged(null);
	}

    void OnDestroy()
    {
        if (UISavedLayoutsManager.Instance && UISavedLayoutsManager.Instance.gameObject)
		gameObject.RemoveEventListener("RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged);
	}

	void Update () {
		
		if (cachedManualHeight != root.manualHeight)
		{
			HandleOnLayoutChanged(null);
			cachedManualHeight = root.manualHeight;
		}
		
		if (refreshNow)
		{
			refreshNow = false;
			HandleOnLayoutChanged(null);
		}
	}
	
	public void HandleOnLayoutChanged(IEventObject obj)
	{
		float scale = (UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape) ? root.manualHeight / height :  root.manualHeight / heightPortrait ;
		transform.localScale = new Vector3(scale, scale, scale);
	}
}
