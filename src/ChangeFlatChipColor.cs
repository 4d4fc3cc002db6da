/*
 * Swaps a flat chip sprite by color index through the inherited SetSprite. Indices 0 to 5 map to
 * sprite names; any other index yields an empty name.
 */
using UnityEngine;

public class ChangeFlatChipColor : SpriteChange
{	
	public string GetColor(int colorIndex)
	{
		string colorString = string.Empty;
		
		switch(colorIndex)
		{
			case 0:
				colorString = "Sprite_CoinLayingFlat";
				break;
			case 1:
				colorString = "Sprite_CoinLayingFlat_blue";
				break;
			case 2:
				colorString = "Sprite_CoinLayingFlat_red";
				break;
			case 3:
				colorString = "Sprite_CoinLayingFlat_purple";
				break;
			case 4:
				colorString = "Sprite_CoinLayingFlat_black";
				break;
			case 5:
				colorString = "Sprite_CoinLayingFlat_yellow";
				break;
		}
		return colorString;
	}
	
	public void ChangeColor(int colorIndex)
	{
		SetSprite(GetColor(colorIndex));
	}
}
