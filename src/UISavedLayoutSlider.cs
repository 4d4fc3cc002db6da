/*
 * Gives the sibling UISlider a different fullSize in portrait and landscape, fetching the slider
 * the first time Reposition runs.
 */
using UnityEngine;

[AddComponentMenu("UISavedLayouts/UI Saved Layout Slider")]
[RequireComponent(typeof(UISlider))]
[ExecuteInEditMode]
public class UISavedLayoutSlider : UISavedLayout {

	public Vector2 portraitFullSize = new Vector2( 0f, 0f );
	public Vector2 landscapeFullSize = new Vector2( 0f, 0f );
	public bool SendRepositionMessage;
	
	private UISlider slider;
	
	
	void Update () {
	}
	
	protected override void Reposition(UISavedLayoutType layout)
	{
		if (slider == null)
			slider = gameObject.GetComponent<UISlider>();
	
		base.Reposition(layout);
		
		// Every non-portrait layout uses the landscape size.
		if (layout == UISavedLayoutType.Portrait)
			slider.fullSize = portraitFullSize;
		else
			slider.fullSize = landscapeFullSize;
	}
}
