/*
 * Styles a trough-style NiceWidget. Its background comes from a child named Background or is
 * created as a default sprite. Its overlay gets the trough sprite and theme color and is stretched
 * over the background with an 8 pixel inset. The background property caches what GetBackground
 * returns, so the lookup repeats only while that result is null.
 */
using UnityEngine;
using com.ether.extension;

[ExecuteInEditMode]
public class NiceTrough : NiceWidget 
{
	[SerializeField]
	[HeaderTitle("NICE", "TROUGH")]
	private string header;
	
	private UISprite _background;
	
	public BorderSettings troughBorderSettings = new BorderSettings();

	#region Background overrides

	public override UISprite background {
		get {
			if(_background == null){
				_background = GetBackground();
			}
			
			return _background;
		}
	}
	
	#endregion
	
	// Use this for initialization
	protected void Start ()
	{
		base.Start();
	}
	
	
	#region NiceUI overrides
	
	public override void UpdateColorTheme()
	{
		ApplyColorTheme(GameColorTheme.GameColorThemeSettings.Trough);	
	}
	
	public override void OnSizeChange(){
		base.OnSizeChange();
	}
	
	public override void UpdateOverlay(){
		if(overlay){
			SetOverlayTheme(overlay, GameColorTheme.GameColorThemeSettings.None);
			// The stretch is set up only while overlayStretch is unassigned; after that, later
			// calls skip this block and keep its offsets.
			if(overlayStretch == null){
				overlayStretch = overlay.transform.GetOrAddComponent<UIStretch>();
				
				overlayStretch.widgetContainer = background;
				overlayStretch.style = UIStretch.Style.Both;

				// Insets the overlay 8 pixels on each side and lifts it half a unit on the local y
				// axis.
				GameColorTheme.BorderSettings troughBorder = new GameColorTheme.BorderSettings(8, 8, 8, 8, new Vector3(0, .5f, 0)); 
				
				overlayStretch.pixelOffsets.top = troughBorder.top;
				overlayStretch.pixelOffsets.bottom = troughBorder.bottom;
				overlayStretch.pixelOffsets.left = troughBorder.left;
				overlayStretch.pixelOffsets.right = troughBorder.right;
				overlayStretch.transform.localPosition = troughBorder.positionOffset;
			}
		}
		base.UpdateOverlay();
	}
	
	protected override void SetOverlayTheme(UISprite overlaySprite, GameColorTheme.GameColorThemeSettings themeSetting){
		ApplyGameColorTheme applyTheme = overlaySprite.GetOrAddComponent<ApplyGameColorTheme>();
		
		// The sprite name comes from the current theme, not from themeSetting; themeSetting only
		// goes to the color applier, which runs with setSprite off, and fillCenter off leaves the
		// middle unfilled.
		overlaySprite.spriteName = GameColorTheme.currentGameColorTheme.troughSpriteName;
		overlaySprite.fillCenter = false;
		
		applyTheme.setSprite = false;
		applyTheme.applyColor = themeSetting;
		
		applyTheme.ApplyColorTheme();
	}
	
	public void SetColor(Color color){
		base.SetColor(color);
	}
	
	#endregion
	
	protected override UISprite GetBackground()
	{
		//widget defined in the editor
		if(!_background)
		{
			Transform _backgroundTransform = transform.FindChild("Background");
			if(_backgroundTransform)
			{
				UISprite _spriteBackground = _backgroundTransform.GetComponent<UISprite>();
				if(_spriteBackground)
				{
					return _spriteBackground;
				}
			}
		}
		
		var panel = MakeDefaultSprite(5, 470, 220);
		
		// Returning null leaves the background cache empty, so the next access tries again.
		if(panel == null){
			Debug.LogError("Unable to make default sprite.");
			return null;
		}
		
		//get the UI panel
		var panelSprite = panel.GetComponent<UISprite>();
		
		if(panelSprite == null){
			Debug.LogError("Unable to make window background.");
			return null;
		}
		
		return panelSprite;
	} 
}
