/*
 * Turns the target object on or off to match the activeState saved for the current layout, each
 * time the base class calls Reposition.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout SetActive")]
public class UISavedLayoutSetActive : UISavedLayout
{
	private UISavedLayoutData currentLayout;
	
	public GameObject target;
	
	public UISavedLayoutData portraitLayout;
	public UISavedLayoutData landscapeLayout;
	
	/// <summary>
	/// Serializable so each layout's state can be edited in the Inspector.
	/// </summary>
	[System.Serializable]
	public class UISavedLayoutData
	{
		public bool activeState;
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
		
		target.SetActive(currentLayout.activeState);
		
	}
}
