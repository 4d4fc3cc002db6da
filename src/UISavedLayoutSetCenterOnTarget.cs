using UnityEngine;

/// <summary>
/// Centers a scrolling list on one of its items, a different one in each layout (MenuGrid picks
/// them once it has built its items).
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout Set Center On Target")]
public class UISavedLayoutSetCenterOnTarget : UISavedLayout
{
	public UICenterOnTarget centerOnTarget;

	public UISavedLayoutData portraitLayout = new UISavedLayoutData();
	public UISavedLayoutData landscapeLayout = new UISavedLayoutData();

	[System.Serializable]
	public class UISavedLayoutData
	{
		public GameObject target;
	}

	protected override void Reposition(UISavedLayoutType layout)
	{
		base.Reposition(layout);

		UISavedLayoutData currentLayout = (layout == UISavedLayoutType.Portrait) ? portraitLayout : landscapeLayout;
		if (centerOnTarget != null && currentLayout.target != null)
		{
			centerOnTarget.RecenterOnGameObject(currentLayout.target);
		}
	}
}
