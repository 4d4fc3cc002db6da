/*
 * Applies the local position, rotation and scale saved for the current layout. saveNow works the
 * other way, copying the current local transform into a given data set and clearing its flag.
 */
using UnityEngine;

[AddComponentMenu("UISavedLayouts/UI Saved Layout Transform")]
[ExecuteInEditMode]
public class UISavedLayoutTransform : UISavedLayout {
	
	private UISavedLayoutData currentLayout;
	
	public UISavedLayoutData portraitLayout;
	public UISavedLayoutData landscapeLayout;
	
	[System.Serializable]
	public class UISavedLayoutData
	{
		public bool saveNow;
		public Vector3 position;
		public Vector3 rotation;
		/// <summary>
		/// Defaulting scale to one keeps an unsaved layout from shrinking the object to zero.
		/// </summary>
		public Vector3 scale = new Vector3(1f, 1f, 1f);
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
		
		transform.localPosition = currentLayout.position;
		// Rotation is stored as Euler angles and turned back into a quaternion here.
		transform.localRotation = Quaternion.Euler(currentLayout.rotation);
		transform.localScale = currentLayout.scale;
	}
	
	private void saveNow(UISavedLayoutData layout)
	{
		layout.saveNow = false;
		
		layout.position = transform.localPosition;
		layout.rotation = transform.localRotation.eulerAngles;
		layout.scale = transform.localScale;
	}
	
}
