/*
 * Connects the child UIViewport to the scene's tagged corner markers on Awake and shows the
 * full-screen manager's help controls only while this object is enabled.
 */
using UnityEngine;

public class FullScreenHelpUIRoot : MonoBehaviour
{
	public UIDraggablePanel draggablePanel = null;
	private UIViewport viewport;

	void Awake()
	{
		if(draggablePanel == null)
		{
			Debug.LogError("no draggable panel set on full screen help", gameObject);
		}
		
		// Find viewport markers
		UIViewport viewport = GetComponentInChildren<UIViewport>();
		GameObject topLeft = GameObject.FindGameObjectWithTag("ViewportTopLeft");
		GameObject bottomRight = GameObject.FindGameObjectWithTag("ViewportBottomRight");
		
		// Without both markers Awake returns early and the viewport corners are left as they were.
		if(topLeft == null || bottomRight == null)
		{
			Debug.LogError("Could not find viewport topLeft or bottomRight - they should be set up with tags ViewportTopLeft & ViewportBottomRight", gameObject);
			return;
		}
		
		viewport.topLeft = topLeft.transform;
		viewport.bottomRight = bottomRight.transform;
	}
	
	/// <summary>
	/// Relies on FullScreenManager.Instance being found in the scene when this object is enabled or
	/// disabled.
	/// </summary>
	void OnEnable() 
	{
		NGUITools.SetActive(FullScreenManager.Instance.fullScreenHelpControls.gameObject, true);
	}
	
	void OnDisable() 
	{
		NGUITools.SetActive(FullScreenManager.Instance.fullScreenHelpControls.gameObject, false);
	}
	
}
