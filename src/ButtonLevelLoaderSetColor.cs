/*
 * On Start, tints this object's UIWidget with one color from the parent button's level definition,
 * picked by the colorToUse theme. Any other theme value falls back to magenta.
 */
using UnityEngine;

public class ButtonLevelLoaderSetColor : MonoBehaviour
{
	public ButtonLevelLoader parent;
	public ColorTheme colorToUse;	
	
	private UIWidget widget;
	
	void Start()
	{
		// If there is no UIWidget, nothing else runs and parent is never read.
		widget = this.GetComponent(typeof(UIWidget)) as UIWidget;
		if(widget != null)
		{
			Debug.Log("Setting Color");
			switch(colorToUse)
			{
			case ColorTheme.BackgroundColor:
				widget.color = parent.levelDef.background;
				break;
			case ColorTheme.ButtonColor:
				widget.color = parent.levelDef.buttons;
				break;
			case ColorTheme.MachineLevelColor:
				widget.color = parent.levelDef.machineLevelColor;
				break;
			case ColorTheme.ReelColor:
				widget.color = parent.levelDef.reelsBG;
				break;
			default:
				widget.color = Color.magenta;
				break;
			}
		}
	}
}
