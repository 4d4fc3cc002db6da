/*
 * Gives this object a local position, rotation and scale chosen by the current level's machine
 * type and the screen orientation. When the base layout system calls Reposition, a match is looked
 * for first in applyIfReelSet, then in applyIfReelSets, both of which use portraitLayout and
 * landscapeLayout. After that it checks additionalLayouts, and finally falls back to
 * defaultLayout. The chosen data is kept in currentLayout. TweenAllToNormal then makes every
 * active instance animate between the default layout and that chosen layout.
 */
using UnityEngine;

[AddComponentMenu("UISavedLayouts/UI Saved Layout Transform Based On Reelset")]
[ExecuteInEditMode]
public class UISavedLayoutTransformBasedOnReelSet : UISavedLayout
{
    private UISavedLayoutData currentLayout;

	[Header("Apply transform settings based on reelset:")]
	public SlotMachine.MachineType applyIfReelSet;
    public UISavedLayoutData portraitLayout;
    public UISavedLayoutData landscapeLayout;
	
	[Header("Else use this layout (default): ")]
    public UISavedLayoutData defaultLayout;

    [Tooltip("Additional (optional) reelsets that share these setttings")]
	public SlotMachine.MachineType[] applyIfReelSets = new SlotMachine.MachineType[0];      
	

    [Header("Also use these unique layouts:")]
    public LayoutSettings[] additionalLayouts = new LayoutSettings[0];    
	
	[System.Serializable]
	public class UISavedLayoutData
	{
	    public bool saveNow;
	    public Vector3 position;
	    /// <summary>
	    /// Stored as Euler angles in degrees and converted back with Quaternion.Euler when applied.
	    /// </summary>
	    public Vector3 rotation;
	    /// <summary>
	    /// Defaults to unit scale so data left unedited does not shrink the object to nothing.
	    /// </summary>
	    public Vector3 scale = new Vector3(1f,1f,1f);    
	}
	   
	[System.Serializable]
	public class LayoutSettings
	{
		public SlotMachine.MachineType applyIfReelSet;
		public UISavedLayoutData portraitLayout;
		public UISavedLayoutData landscapeLayout;	
	}    
	    
	protected void Update ()
	{
		
	}
	
	protected override void Reposition(UISavedLayoutType layout)
	{
		// The base call always runs; the selection below only runs in play mode and in the game
		// scene.
		base.Reposition(layout);
		
		bool found = false;

        if (!Application.isPlaying)
            return;

		if (SlotsLiteGame.currentScene != SlotsLiteGame.GameScenes.game)
			return;

		if(applyIfReelSet == LevelManager.CurrentLevel.machineType)
		{
			found = true;
			// Any orientation other than Portrait takes the landscape data.
			currentLayout = layout == UISavedLayoutType.Portrait ? portraitLayout : landscapeLayout;
		}
		
		if(!found)
		{
	        foreach(SlotMachine.MachineType t in applyIfReelSets)
	        {
	        	if(t == LevelManager.CurrentLevel.machineType)
		        {
					found = true;
					currentLayout = layout == UISavedLayoutType.Portrait ? portraitLayout : landscapeLayout;
		        }    
	        }
		}
		if(!found)
		{
	        // The loop does not stop at a match, so if several entries share a machine type the
	        // last one wins.
	        foreach(LayoutSettings setting in additionalLayouts)
	        {
	        	if(setting.applyIfReelSet == LevelManager.CurrentLevel.machineType)
		        {
					found = true;
					currentLayout = layout == UISavedLayoutType.Portrait ? setting.portraitLayout : setting.landscapeLayout;
		        }    
	        }
		}
		if(!found)
		{
			currentLayout = defaultLayout;
		}
               	
		// Nothing is applied when no layout data was picked.
		if(transform != null && currentLayout != null)
	    {
	        transform.localPosition = currentLayout.position;
	        transform.localRotation = Quaternion.Euler(currentLayout.rotation);
	        transform.localScale = currentLayout.scale;
	    }            	    

	}
	
	/// <summary>
	/// Copies the current local transform into the given layout data and clears its saveNow flag.
	/// </summary>
	private void saveNow(UISavedLayoutData layout)
	{
	    layout.saveNow = false;
	    layout.position = transform.localPosition;
	    layout.rotation = transform.localRotation.eulerAngles;
	    layout.scale = transform.localScale;
	}
	
	private void TweenToNormal(bool state, float duration = 0.33f, UITweener.Method easeType = UITweener.Method.EaseInOut)
	{
		// Only the primary applyIfReelSet counts here; objects matched through applyIfReelSets or
		// additionalLayouts are not tweened.
		if(applyIfReelSet != LevelManager.CurrentLevel.machineType)
			return;
			
		if(currentLayout == null)
		{
			currentLayout = defaultLayout;
		}
		
		// state true tweens back to defaultLayout, false to the layout chosen in Reposition;
		// rotation is not tweened.
		TweenPosition.Begin(this.gameObject, duration, state ? defaultLayout.position : currentLayout.position).method = easeType;
        TweenScale.Begin(this.gameObject, duration, state ? defaultLayout.scale : currentLayout.scale).method = easeType;        
	}

	public static void TweenAllToNormal(bool state, float duration = 0.33f, UITweener.Method easeType = UITweener.Method.EaseInOut)
	{
		// FindObjectsOfType returns only active objects, so inactive instances keep their current
		// layout.
		UISavedLayoutTransformBasedOnReelSet[] layouts = Object.FindObjectsOfType<UISavedLayoutTransformBasedOnReelSet>();
		foreach(UISavedLayoutTransformBasedOnReelSet layout in layouts)
		{
			layout.TweenToNormal(state, duration, easeType);
		}
	}	    
}
