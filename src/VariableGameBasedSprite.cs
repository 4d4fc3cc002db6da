using UnityEngine;

/// <summary>
/// A currency icon that follows the game: credits take the sprite of the game's currency theme
/// (App.StoreConfig.CurrencyTheme) for the pack size; keys, eggs and power-ups take
/// spriteNameFormat with their name and the size ("sprite_store_keys_2").
/// </summary>
[RequireComponent(typeof(UISprite))]
public class VariableGameBasedSprite : MonoBehaviour
{
	public enum VariableSpriteType
	{
		credits,
		eggs,
		keys,
		powerups,
		none
	}

	public string spriteNameFormat = "sprite_store_{0}_{1}";

	public static VariableSpriteType ConvertConsumableToSpriteType(Consumable consumable)
	{
		switch (consumable)
		{
		case Consumable.credits:
			return VariableSpriteType.credits;
		case Consumable.eggs:
			return VariableSpriteType.eggs;
		case Consumable.keys:
			return VariableSpriteType.keys;
		case Consumable.powerups:
			return VariableSpriteType.powerups;
		default:
			return VariableSpriteType.none;
		}
	}

	public void ChangeSprite(Consumable consumable, int scale)
	{
		ChangeSprite(ConvertConsumableToSpriteType(consumable), scale);
	}

	public void ChangeSprite(VariableSpriteType type, int scale)
	{
		UISprite sprite = GetComponent<UISprite>();
		if (type == VariableSpriteType.credits)
		{
			GameCurrencyTheme theme = App.StoreConfig.CurrencyTheme;
			if (theme.atlas != null)
			{
				sprite.atlas = theme.atlas;
			}
			sprite.spriteName = theme.GetCurrencySpriteName(scale);
		}
		else if (type != VariableSpriteType.none)
		{
			sprite.spriteName = string.Format(spriteNameFormat, type.ToString(), scale);
		}
	}
}
