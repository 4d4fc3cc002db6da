/*
 * Sets the sibling UILabel's lineWidth to the portrait or landscape maximum on each layout change,
 * fetching the label the first time it is needed.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UILabel))]
[AddComponentMenu("UISavedLayouts/UI Saved Layout Label")]
public class UISavedLayoutLabel : UISavedLayout {
	
	[SerializeField] int MaxWidthPortrait;
	[SerializeField] int MaxWidthLandscape;
	
	UILabel label;
	
	protected override void Reposition(UISavedLayoutType layout)
	{
		if (label == null)
			label = gameObject.GetComponent<UILabel>();
		
		base.Reposition(layout);
		
		// Every layout that is not portrait uses the landscape width.
		if (layout == UISavedLayoutType.Portrait)
			label.lineWidth = MaxWidthPortrait;
		else
			label.lineWidth = MaxWidthLandscape;
	}
}
