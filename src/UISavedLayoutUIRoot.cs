/*
 * Sets UIRoot.manualHeight for the current layout. With scaleToFitAspect, the height comes from
 * the screen size compared with baseAspectRatio; otherwise a fixed height per layout is used.
 * OnEnable also recomputes the height when scaleToFitAspect is on.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UIRoot))]
[AddComponentMenu("UISavedLayouts/UI Saved Layout UIRoot")]
public class UISavedLayoutUIRoot : UISavedLayout {
	private UIRoot uiRoot;
	/// <summary>
	/// Given as width by height in landscape terms; portrait reads the same ratio swapped.
	/// </summary>
	public Vector2 baseAspectRatio = new Vector2(3,2);
	public int landscapeBaseHeight = 480;
	public int portraitBaseHeight = 480;
	public bool scaleToFitAspect = true;
	
	protected override void Awake ()
	{
		base.Awake ();
		uiRoot = gameObject.GetComponent<UIRoot>();
	}
	protected void Update () {
	}
	protected override void Reposition (UISavedLayoutType layout)
	{
		base.Reposition(layout);
		
		if (uiRoot==null){
			uiRoot = gameObject.GetComponent<UIRoot>();
		}
		if (uiRoot!=null && scaleToFitAspect){
			adjustAspect();
		}else if (uiRoot!=null && scaleToFitAspect==false){
			if (layout==UISavedLayoutType.Landscape){			
				uiRoot.manualHeight = landscapeBaseHeight;
			}else{
				uiRoot.manualHeight = portraitBaseHeight;
			}	
		}
	}
	void OnEnable(){
		if (scaleToFitAspect){
			adjustAspect();
		}
	}
	void adjustAspect(){
		float w = Screen.width;
			float h = Screen.height;
			float newHeight = 0;
		if (Screen.width>Screen.height){
			
			// Landscape 1024x768 with 3:2: 0.75 > 0.667, so height = (2304/2048)*480 = 540. At
			// 1920x1080 the ratio is 0.5625, so it stays at 480.
			if (h/w>baseAspectRatio.y/baseAspectRatio.x){
				newHeight = ((baseAspectRatio.x/Screen.width)/(baseAspectRatio.y/Screen.height))*landscapeBaseHeight;
			}else{
				newHeight = landscapeBaseHeight;
			}
		}else{
			// Portrait 640x1136: w/h 0.563 < 0.667, so height = (2272/1920)*480 ≈ 568. At 768x1024
			// it stays at portraitBaseHeight.
			if (w/h>baseAspectRatio.y/baseAspectRatio.x){
				newHeight = portraitBaseHeight;
			}else{
				newHeight = ((baseAspectRatio.y/Screen.width)/(baseAspectRatio.x/Screen.height))*portraitBaseHeight;
			}
		}
		// The fractional part is dropped.
		uiRoot.manualHeight = (int)newHeight;
	}
	
	
	
}
