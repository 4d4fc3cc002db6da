/*
 * Writes the from and to saved for the current layout into the sibling TweenPosition. saveNow
 * copies the tween's current from and to back into a data set.
 */
using UnityEngine;

[AddComponentMenu("UISavedLayouts/UI Saved Layout Tween Position")]
[ExecuteInEditMode]
public class UISavedLayoutTweenPosition : UISavedLayout {
	
	private UISavedLayoutData currentLayout;
	
	public UISavedLayoutData portraitLayout;
	public UISavedLayoutData landscapeLayout;
	
	[System.Serializable]
	public class UISavedLayoutData
	{
		public bool saveNow;
		public Vector3 from;
		public Vector3 to;
	}
		
	protected void Update () {
	}
	
	protected override void Reposition(UISavedLayoutType layout)
	{
		base.Reposition(layout);
		
		if (layout == UISavedLayoutType.Portrait)
		{
			currentLayout = portraitLayout;
		}
		else // Landscape
		{
			currentLayout = landscapeLayout;
		}
		
		// The tween is looked up on every call rather than cached.
		TweenPosition tween = gameObject.GetComponent<TweenPosition>();
		tween.to = currentLayout.to;
		tween.from = currentLayout.from;
	}
	
	private void saveNow(UISavedLayoutData layout)
	{
		layout.saveNow = false;
		
		layout.to = gameObject.GetComponent<TweenPosition>().to;
		layout.from = gameObject.GetComponent<TweenPosition>().from;
	}
	
}
