using UnityEngine;

[RequireComponent(typeof(TweenColor))]
public class SetTweenColorToColorTheme : MonoBehaviour {

	public enum FromOrTo{
		From,
		To
	}

	public FromOrTo fromOrTo = FromOrTo.From;
	public ColorTheme colorToUse = ColorTheme.ButtonColor;

	[Tooltip("Use the alpha that is already defined in the TweenColor, ignore the alpha defined in the color theme")]
	public bool preserveAlpha = false;
	
	private TweenColor tween;

	private void Awake () {
		tween = gameObject.GetComponent(typeof(TweenColor)) as TweenColor;

		Color c;

		//get the color from the level loader
		if(colorToUse == ColorTheme.ButtonColor){
			c = LevelManager.CurrentLevel.buttons;
		}else if(colorToUse == ColorTheme.BackgroundColor){
			c = LevelManager.CurrentLevel.background;
		}else if(colorToUse == ColorTheme.ReelColor){
			c = LevelManager.CurrentLevel.reelsBG;
		}else if(colorToUse == ColorTheme.MachineLevelColor){
			c = LevelManager.CurrentLevel.machineLevelColor;
		}else{
			//by default if the theme is not defined then make it stand out
			c = Color.magenta;
		}
		//store the alpha
		float alpha = c.a;
		//set the tween color based on what is specified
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
