/*
 * On Awake, writes a color from the current game color theme, scaled by colorMultiply, into the
 * from or to end of the attached TweenColor, and can keep that end's existing alpha.
 */
using UnityEngine;

[RequireComponent(typeof(TweenColor))]
public class SetTweenColorToGameColorTheme : MonoBehaviour {
	
	public enum FromOrTo{
		From,
		To
	}
	
	public FromOrTo fromOrTo = FromOrTo.From;
	public GameColorTheme.GameColorThemeSettings colorToUse = GameColorTheme.GameColorThemeSettings.Highlight1;
	
	[Tooltip("Multiply the color by this value, use this to get a brighter or darker shader of the color")]
	public float colorMultiply = 1.0f;

	[Tooltip("Use the alpha that is already defined in the TweenColor, ignore the alpha defined in the color theme")]
	public bool preserveAlpha = false;
	
	private TweenColor tween;
	
	private void Awake () {
		tween = gameObject.GetComponent(typeof(TweenColor)) as TweenColor;
				
		Color c = GameColorTheme.currentGameColorTheme.GetColor(colorToUse);
		float alpha = c.a;
		// Only RGB is scaled and alpha is kept; e.g. a multiply of 0.5 turns (1, 0.8, 0.2, 1) into
		// (0.5, 0.4, 0.1, 1). Results above 1 are not clamped here.
		c = new Color(c.r * colorMultiply, c.g * colorMultiply, c.b * colorMultiply, c.a);
		
		// Only the chosen end is written; the other end of the tween keeps its inspector value.
		if(fromOrTo == FromOrTo.To){
			if(preserveAlpha){
				c.a = tween.to.a;
			}
			tween.to = c;
		}else{
			if(preserveAlpha){
				c.a = tween.from.a;
			}
			tween.from = c;
		}
	}
}
