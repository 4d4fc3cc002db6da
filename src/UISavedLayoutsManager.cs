/*
 * Tracks whether the screen is landscape or portrait in a static field and tells UISavedLayout
 * components to reapply their settings. In play mode, Start and each Update compare the screen
 * size with the last one seen; on a change, ApplyAspect picks the layout and the layout-changed
 * event is dispatched from this object to its listeners. In edit mode, a difference between the
 * current and last-applied layout makes it call OnLayoutChanged directly on each UISavedLayout
 * found. The instance is found lazily, kept across scene loads, and any other copy removes its own
 * object.
 */
using UnityEngine;
using System;
using Com.EpixCode.Util.Events;

/// <summary>
/// Toggling steps through these values in order and wraps after the last one, so their order sets
/// the cycle.
/// </summary>
public enum UISavedLayoutType
{
	Landscape = 0,
	Portrait,
}

[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layouts Manager")]
public class UISavedLayoutsManager : MonoBehaviour {
	public const string OnLayoutChangedEvent = "RaiseOnLayoutChanged"; 
	
	
	/// <summary>
	/// Static so that layout components and other scripts can read it without an instance.
	/// </summary>
	public static UISavedLayoutType currentLayoutType = UISavedLayoutType.Landscape;
	
	/// <summary>
	/// Last layout applied in edit mode.
	/// </summary>
	private UISavedLayoutType lastLayoutType;
	private int numberOfLayouts = 0;
	/// <summary>
	/// Starts at 0, so the first play-mode check normally applies the layout.
	/// </summary>
	private int lastScreenSizeX;
	private int lastScreenSizeY;
	
	private static bool warnedOnce = false;
	
	private static UISavedLayoutsManager instance;

	private UISavedLayoutsManager() {
	}

	public static UISavedLayoutsManager Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType(typeof(UISavedLayoutsManager)) as UISavedLayoutsManager;

			if (instance == null && !warnedOnce) 
			{
				warnedOnce = true;
				Debug.LogWarning ("No UISavedLayoutsManager...");
			}
			return instance;
		}
	}

	void Awake () {
		if (Application.isPlaying){
			DontDestroyOnLoad(gameObject);
			
			if (Instance != this) {
				NGUITools.Destroy(gameObject);
			}
			
			this.transform.parent = null;
			this.name = this.name + " Instance";
		}
		
		numberOfLayouts = Enum.GetNames(typeof(UISavedLayoutType)).Length;
		
		// Forces the last layout to differ from the current one so that the first edit-mode check
		// applies the layout. Example: Portrait (1) + 1 = 2, which is at least 2, so it becomes
		// Landscape.
		lastLayoutType = currentLayoutType + 1;
		
		if ((int)lastLayoutType >= numberOfLayouts)
			lastLayoutType = UISavedLayoutType.Landscape;
	}
	
	void Start()
	{
		CheckAspect();
	}
	
	private void ApplyAspect()
	{
		lastScreenSizeX = Screen.width;
		lastScreenSizeY = Screen.height;
		
		// A square screen counts as portrait.
		if (Screen.width > Screen.height)
		{
			currentLayoutType = UISavedLayoutType.Landscape;
		}
		else if (Screen.height >= Screen.width)
		{
			currentLayoutType = UISavedLayoutType.Portrait;
		}
	}
	
	private void CheckAspect()
	{
		if (Application.isPlaying)
		{
				// Any size change raises the event, even when the orientation stays the same. A
				// layout set by hand holds until the next size change overrides it.
				if (lastScreenSizeX != Screen.width || lastScreenSizeY != Screen.height)
				{
					ApplyAspect();
					RaiseOnLayoutChanged();
				}
		}
		else
		{
			if (lastLayoutType != currentLayoutType)
				UpdateLayoutInEditor();
		}
	}
	
	void Update () {
		CheckAspect();
		
		if (Application.isEditor){
			// Editor-only shortcut: releasing B forces a layout-changed event.
			if (Input.GetKeyUp(KeyCode.B))
			{
				Debug.Log ("^%^%^%^%^% Raise Layout Changed");		
				RaiseOnLayoutChanged();
			}
		}
			
	}
	
	void UpdateLayoutInEditor()
	{
		lastLayoutType = currentLayoutType;
		
		// Calls each component found directly, since event listeners are registered only in play
		// mode.
		UISavedLayout[] SavedLayouts = FindObjectsOfType(typeof(UISavedLayout)) as UISavedLayout[];
		
		foreach (UISavedLayout layout in SavedLayouts)
			layout.OnLayoutChanged();
	}
	
	private void RaiseOnLayoutChanged()
	{
		gameObject.DispatchEvent(OnLayoutChangedEvent);
	}
	
	public void ToggleLayouts()
	{
		// Example: Portrait (1) + 1 = 2 wraps to Landscape.
		currentLayoutType = currentLayoutType + 1;
		
		if ((int)currentLayoutType >= numberOfLayouts)
			currentLayoutType = UISavedLayoutType.Landscape;
		
		RaiseOnLayoutChanged();
	}
	
	public void ToggleLayouts(UISavedLayoutType layout)
	{
		currentLayoutType = layout;
		RaiseOnLayoutChanged();
	}
	
	public void SetLayout(UISavedLayoutType currentLayoutType)
	{
		// The parameter shadows the static field, so the class name is needed to assign the field.
		UISavedLayoutsManager.currentLayoutType = currentLayoutType;
		RaiseOnLayoutChanged();
	}

	private void OnApplicationQuit()
	{
		if (Application.isEditor)
		{
			// Drops the cached instance and pushes the current layout straight to the components
			// when play stops in the editor.
			instance = null;
			UpdateLayoutInEditor();
		}
	}
}
