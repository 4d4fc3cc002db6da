/*
 * Writes the from and to rotation saved for the current layout into the sibling TweenRotation.
 * saveNow copies the tween's current values back into a data set.
 */
using UnityEngine;

[AddComponentMenu("UISavedLayouts/UI Saved Layout Tween Rotation")]
[ExecuteInEditMode]
public class UISavedLayoutTweenRotation : UISavedLayout {
	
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
		TweenRotation tween = gameObject.GetComponent<TweenRotation>();
		tween.to = currentLayout.to;
		tween.from = currentLayout.from;
	}
	
	private void saveNow(UISavedLayoutData layout)
	{
		layout.saveNow = false;
		
		layout.to = gameObject.GetComponent<TweenRotation>().to;
		layout.from = gameObject.GetComponent<TweenRotation>().from;
	}
	
}
