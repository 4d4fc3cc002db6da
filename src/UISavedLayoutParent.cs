/*
 * Reparents this object under the portrait or landscape transform for the current layout. When
 * SendRepositionMessage is set, it asks a UITable on the new parent to lay its children out again.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout Parent")]
public class UISavedLayoutParent : UISavedLayout {
	
	public Transform portraitParent;
	public Transform landscapeParent;
	public bool SendRepositionMessage;

	void Update () {
	}
	
	protected override void Reposition(UISavedLayoutType layout)
	{
		base.Reposition(layout);
		
		if (layout == UISavedLayoutType.Portrait)
			transform.parent = portraitParent;
		else
			transform.parent = landscapeParent;
		
		if (SendRepositionMessage)
		{
			UITable table = transform.parent.GetComponent<UITable>();
			if (table != null)
				table.Reposition();
		}
	}
}
