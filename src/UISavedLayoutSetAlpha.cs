/*
 * Sets the alpha of the panel, or of the widget when no panel is assigned, to the value saved for
 * the current layout.
 */
using UnityEngine;

[AddComponentMenu("UISavedLayouts/UI Saved Layout Set Alpha")]
[ExecuteInEditMode]
public class UISavedLayoutSetAlpha : UISavedLayout
{
	public UIPanel panel;
	public UIWidget widget;
		
	private UISavedLayoutData currentLayout;
	
	public UISavedLayoutData portraitLayout;
	public UISavedLayoutData landscapeLayout;

	[System.Serializable]
	public class UISavedLayoutData
	{
		/// <summary>
		/// Defaults to fully opaque.
		/// </summary>
		public float alpha=1.0f;
	}
	
	protected override void Reposition(UISavedLayoutType layout)
	{
		Debug.Log("what???");
		base.Reposition(layout);
		
		if (layout == UISavedLayoutType.Portrait)
		{
			currentLayout = portraitLayout;
		}
		else // Landscape
		{
			currentLayout = landscapeLayout;
		}
		
		Debug.Log("here we go, yo .. currentLayout.alpha="+currentLayout.alpha);
		// The panel takes precedence; if both the panel and the widget are unassigned, nothing
		// changes.
		if (panel!=null){
		panel.alpha = currentLayout.alpha;
		Debug.Log("panel .. currentLayout.alpha="+currentLayout.alpha);
		}else if (widget!=null){
		widget.alpha = currentLayout.alpha;		
		}
		
	}
}
