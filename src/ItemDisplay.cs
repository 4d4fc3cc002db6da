/*
 * Shows a consumable's value and icon on both older VariableGameBasedSprite arrays and UITexture
 * slots. SetSprite sets every sprite to the consumable and package scale. It then loads a texture
 * from Resources and assigns it to every UITexture.
 */
using UnityEngine;

public class ItemDisplay : MonoBehaviour
{
    [SerializeField] private UILabel itemValue;
    // Old
    [SerializeField] private VariableGameBasedSprite[] itemSprites;

    // New
    [SerializeField] private UITexture[] textures;

    public void SetValue(string value)
    {
        itemValue.text = value;
    }    

    public void SetSprite(Consumable consumable, int packageScale)
    {
        if (itemSprites.Length > 0)
        {
            for (int i = 0; i < itemSprites.Length; i++)
            {
                itemSprites[i].ChangeSprite(consumable, packageScale);
            }
        }

        Texture tex = null;

        // The texture is loaded once and reused for every slot; if loading fails, it is tried
        // again for the next slot.
        foreach (UITexture itemTexture in textures)
        {
            if (tex == null)
            {
                tex = GetTexture(consumable, packageScale);
            }     
            
            if (tex)
            {
                itemTexture.mainTexture = tex;
                // Resizes the widget to the texture's native size before any extra scaling.
                itemTexture.MakePixelPerfect();

                // The scale-1 credits icon is shrunk to 70% of its current scale.
                if (packageScale == 1 && consumable == Consumable.credits)
                {
                    itemTexture.transform.localScale = itemTexture.transform.localScale * 0.7f;
                }
            }
            
        }        
    }

    private Texture GetTexture(Consumable consumable, int packageScale)
    {
        string dirName = App.StoreConfig.CurrencyTheme.GetCurrencySpriteSuffix();
        // Credit sizes are capped at 6, so scale 9 gives the suffix _6.
        string sizeName = "_" + Mathf.Min(packageScale, 6).ToString();

        // Only credits have themed, size-dependent textures
        if (consumable != Consumable.credits)
        {
            dirName = string.Empty;
            sizeName = string.Empty;
        }

        // For example, credits with theme suffix S at scale 3 load currencies/creditsS_3; any
        // other consumable loads currencies/ followed by its enum name alone.
        string path = "currencies/" + consumable.ToString() + dirName + sizeName;
        var texture = Resources.Load(path) as Texture;

        // A missing texture is logged and returned as null, and SetSprite then leaves that slot
        // unchanged.
        if (texture == null)
        {
            Debug.LogError("could not find: " + path);
        }
        return texture;
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void Show()
    {
        NGUITools.SetActive(gameObject, true);
    }
}
