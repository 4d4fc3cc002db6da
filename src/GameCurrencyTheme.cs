/*
 * Asset holding the presentation settings for one currency: coin-stack prefab, particle materials
 * and mesh, scaled textures, sprite name pattern, colour and number format. The getters for
 * prefab, materials and mesh log an error when the value is unassigned but still return it, so
 * callers get null. Error messages and GetCurrencySpriteSuffix take the currency type from
 * App.StoreConfig.CurrencyTheme.
 */
using System;
using UnityEngine;

[Serializable]
public class GameCurrencyTheme : ScriptableObject
{
    [Tooltip("Plug the prefab you would like to see used by GeneralCoinStacks (coinFlat/creditFlat/etc)"), SerializeField]
    private UISprite currencyFlatPrefab;

    [SerializeField]
    private Material currencyParticleMaterial2D;

    [SerializeField]
    private Material currencyParticleMaterial3D;

    [SerializeField]
    private Mesh currencyParticleMesh;

    [SerializeField]
    private Texture2D[] currencyTextures;

    public UIAtlas atlas;

    /// <summary>
    /// The default format groups thousands and keeps two decimals, so 1234.5 formats as 1,234.50.
    /// </summary>
    [Header("Currency:"), SerializeField]
    private string NumberFormat = "#,##0.00";

    public StoreCurrencySprites mainCurrencyType = StoreCurrencySprites.Coins;

    [SerializeField]
    private string mainCurrencyPrettyName = string.Empty;

    [SerializeField]
    private Color currencyColor = Color.white;

    /// <summary>
    /// Pattern for GetCurrencySpriteName; {0} is replaced by the scale.
    /// </summary>
    [SerializeField]
    private string atlasSpriteNameFormat = "sprite_store_credits_{0}_something";

    /// <summary>
    /// On first read, an empty name is filled from the enum name of mainCurrencyType and kept in
    /// the field. Later changes to mainCurrencyType do not alter the returned name until the field
    /// is emptied.
    /// </summary>
    public string MainCurrencyPrettyName
    {
        get
        {
            if (string.IsNullOrEmpty(this.mainCurrencyPrettyName))
            {
                this.mainCurrencyPrettyName = this.mainCurrencyType.ToString();
            }
            return this.mainCurrencyPrettyName;
        }
    }

    public UISprite GetCurrencyStackPrefab()
    {
        if (this.currencyFlatPrefab == null)
        {
            Debug.LogError("Did not find " + App.StoreConfig.CurrencyTheme.mainCurrencyType + " Prefab defined in GameCurrencyTheme", this);
        }
        return this.currencyFlatPrefab;
    }

    public Material GetParticleMaterial2D()
    {
        if (this.currencyParticleMaterial2D == null)
        {
            Debug.LogError("No currency 2D material found for " + App.StoreConfig.CurrencyTheme.mainCurrencyType + " - check the GameCurrencyTheme", this);
        }
        return this.currencyParticleMaterial2D;
    }

    public Material GetParticleMaterial3D()
    {
        if (this.currencyParticleMaterial3D == null)
        {
            Debug.LogError("No currency 3D material found for " + App.StoreConfig.CurrencyTheme.mainCurrencyType + " - check the GameCurrencyTheme", this);
        }
        return this.currencyParticleMaterial3D;
    }

    public Mesh GetParticleMesh()
    {
        if (this.currencyParticleMesh == null)
        {
            Debug.LogError("No currency mesh found for " + App.StoreConfig.CurrencyTheme.mainCurrencyType + " - check the GameCurrencyTheme", this);
        }
        return this.currencyParticleMesh;
    }

    public Color GetCurrencyColor()
    {
        return this.currencyColor;
    }

    /// <summary>
    /// Picks a texture by a 1-based scale clamped to the array. With three textures, scale 2 gives
    /// index 1, scale 7 gives the last texture, and 0 or below gives the first. An empty array logs
    /// an error and returns null.
    /// </summary>
    public Texture2D GetCurrencyTexture(int scale)
    {
        if (this.currencyTextures.Length < 1)
        {
            Debug.LogError("No Currency Textures defined in " + base.name + " - check GameCurrencyTheme", this);
            return null;
        }
        int num = scale - 1;
        if (num >= this.currencyTextures.Length)
        {
            return this.currencyTextures[this.currencyTextures.Length - 1];
        }
        if (num < 0)
        {
            return this.currencyTextures[0];
        }
        return this.currencyTextures[num];
    }

    /// <summary>
    /// With the default pattern, scale 2 gives "sprite_store_credits_2_something".
    /// </summary>
    public string GetCurrencySpriteName(int scale)
    {
        return string.Format(this.atlasSpriteNameFormat, scale.ToString());
    }

    /// <summary>
    /// Credits and any unlisted type get an empty suffix.
    /// </summary>
    public string GetCurrencySpriteSuffix()
    {
        switch (App.StoreConfig.CurrencyTheme.mainCurrencyType)
        {
        case StoreCurrencySprites.Credits:
            return string.Empty;
        case StoreCurrencySprites.Coins:
            return "_gold";
        case StoreCurrencySprites.Chips:
            return "_chips";
        case StoreCurrencySprites.Cash:
            return "_cash";
        case StoreCurrencySprites.GoldChips:
            return "_goldChips";
        default:
            return string.Empty;
        }
    }

    public string GetNumberFormat()
    {
        return this.NumberFormat;
    }
}
