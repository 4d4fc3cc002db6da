using UnityEngine;

public class ForceLayoutForScene : MonoBehaviour {
	
	[SerializeField]
	private UISavedLayoutType forceLayout;

	[SerializeField]
	private bool disableForceLayout = false;
	
	[SerializeField]
	private ScreenOrientation forceOrientation = ScreenOrientation.LandscapeLeft;
	
	// Use this for initialization
	void Awake () 
	{
		// Check if need to force layout
		if (!disableForceLayout && forceLayout != UISavedLayoutsManager.currentLayoutType) 
		{
			UISavedLayoutsManager.Instance.ToggleLayouts(forceLayout);
		}
		
		// Check if need to force orientation
		Screen.orientation = forceOrientation;
	}
}
