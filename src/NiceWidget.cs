/*
 * Abstract base for themed NGUI widgets that keep a background sprite, an optional label and an
 * optional bevel overlay child in step. Start reads the size from the background's scale and lays
 * out the background and overlay through OnSizeChange. It then applies the theme through the
 * overridable UpdateColorTheme and calls OnCreated only while initializedInEditor is still false.
 * Overlay and Label children are looked up first and created when missing. Coloring goes through
 * ApplyGameColorTheme components that are added to the background, label and overlay on demand.
 */
using UnityEngine;
using com.ether.extension;

[ExecuteInEditMode]
public abstract class NiceWidget : MonoBehaviour
{
    [HeaderTitle("NICE", "WIDGET")]
    [SerializeField]
    private string header2;   

    private BoxCollider _boxCollider;
    
    [SerializeField]
    [HideInInspector]
    private UISprite _overlay;
    
    /// <summary>
    /// Created once by SetOverlayTheme to stretch the overlay over the background, and never
    /// replaced afterward, so later overlay theme calls reuse it.
    /// </summary>
    protected UIStretch overlayStretch;
    
    [SerializeField]
    public bool useLabel;
    public UILabel label;
    private UILabel _label;
    /// <summary>
    /// Serialized, so once Start has set it the flag stays with the object and OnCreated does not
    /// run again.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public bool initializedInEditor;
    /// <summary>
    /// Mirrors the background's local scale: Start copies that scale in, and UpdateBackgroundSize
    /// writes it back.
    /// </summary>
    [SerializeField]
    public Vector2 size = Vector2.one;
    [Tooltip("Use an additional sprite to create an uncolorized beveled look")]
    public bool useBevelOverlay = true;

    [System.Serializable]
    public class BorderSettings : Object
    {
        [Tooltip("Number of pixels to offset from top")]
        public int top = 50;
        [Tooltip("Number of pixels to offset from bottom")]
        public int bottom = 10;
        [Tooltip("Number of pixels to offset from left")]
        public int left = 10;
        [Tooltip("Number of pixels to offset from right")]
        public int right = 10;
    }
    
    [HideInInspector]
    public virtual UISprite background
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Adds an ApplyGameColorTheme to the background on first read, so reading this property can
    /// change the scene.
    /// </summary>
    public ApplyGameColorTheme backgroundApplyColorTheme
    {
        get
        {
            if (background)
                return background.transform.GetOrAddComponent<ApplyGameColorTheme>();

            return null;
        }
    }

    public BoxCollider boxCollider
    {
        get
        {
            if (!_boxCollider)
            {
                _boxCollider = GetComponent<BoxCollider>();
            }

            return _boxCollider;
        }
    }

    public UISprite overlay
    {
        get
        {
            // Resolved lazily through GetOverlay, which may create a child. While useBevelOverlay
            // is false it stays null and is retried on each read.
            if (_overlay == null)
            {
                _overlay = GetOverlay();
            }

            return _overlay;
        }
    }

    public ApplyGameColorTheme labelApplyColorTheme
    {
        get
        {
            if (label)
                return label.transform.GetOrAddComponent<ApplyGameColorTheme>();

            return null;
        }
    }

    protected void Start()
    {
        if (background == null)
        {
            Debug.LogError("Error, no background found, not supported (yet)");
        }

        // The background's scale wins at start, so an inspector size that differs from it is
        // overwritten.
        if (size != new Vector2(background.transform.localScale.x, background.transform.localScale.y))
        {
            size = background.transform.localScale;
        }

        OnSizeChange();

        if (useBevelOverlay && overlay == null)
        {
            Debug.LogError("Overlay error");
            return;
        }

        UpdateColorTheme();
        if (!initializedInEditor)
            OnCreated();
        initializedInEditor = true;
    }

    protected virtual void OnCreated()
    {
    }

    public virtual void OnSizeChange()
    {
        UpdateBackgroundSize();
        UpdateOverlay();
    }

    protected void ApplyColorTheme(GameColorTheme.GameColorThemeSettings theme)
    {
        ApplyColorThemeBackground(theme);
        ApplyColorThemeLabel(theme);
    }

    protected void ApplyColorThemeBackground(GameColorTheme.GameColorThemeSettings theme)
    {
        if (backgroundApplyColorTheme)
        {
            backgroundApplyColorTheme.applyColor = theme;
            backgroundApplyColorTheme.ApplyColorTheme();
        }
    }

    protected void ApplyColorThemeLabel(GameColorTheme.GameColorThemeSettings theme)
    {
        if (labelApplyColorTheme)
        {
            labelApplyColorTheme.applyColor = theme;
            labelApplyColorTheme.ApplyColorTheme();
        }
    }

    public void UpdateBackgroundSize()
    {
        if (background)
        {
            background.transform.localPosition = new Vector3(0, 0, background.transform.localPosition.z);
            background.transform.localScale = size;
        }
    }

    public virtual void UpdateOverlay()
    {
        if (overlay)
        {
            // With the overlay turned off, the child is deactivated rather than destroyed, so
            // turning useBevelOverlay back on can reactivate it.
            NGUITools.SetActive(overlay.gameObject, useBevelOverlay);

            if (!useBevelOverlay)
            {
                return;
            }
        }
    }

    protected void UpdateCollider()
    {
        boxCollider.center = new Vector3(0.0f, 0.0f, boxCollider.center.z);
        // The collider is centered and grown by 4 units per axis, keeping its depth. For example,
        // a size of 200 by 64 gives a 204 by 68 collider.
        boxCollider.size = new Vector3(size.x + 4.0f, size.y + 4.0f, boxCollider.size.z);
    }

    protected void SetupColorTheme()
    {
    }

    public virtual void UpdateColorTheme()
    {
    }

    protected virtual UISprite GetBackground()
    {
        return null;
    }

    /// <summary>
    /// Reuses the sprite on an Overlay child if one exists, otherwise adds a new Overlay child with
    /// a sprite. Either way it is themed as a button bevel overlay first, then made a sliced,
    /// unfilled sprite on the background's atlas.
    /// </summary>
    protected UISprite GetOverlay()
    {
        if (!useBevelOverlay)
        {
            return null;
        }

        if (!background)
        {
            Debug.LogError("Error, no background");
            return null;
        }
        
        UISprite s = null; 
        Transform t = transform.FindChild("Overlay");
        if(t!= null)
        {
            s = t.GetComponent<UISprite>();

            if (s != null)
                SetOverlayTheme(s, GameColorTheme.GameColorThemeSettings.ButtonBevelOverlay); 
        }

        if (s == null)
        {
            GameObject goh = NGUITools.AddChild(gameObject);
            goh.name = "Overlay";
            t = goh.transform;

            s = goh.AddComponent<UISprite>();

            SetOverlayTheme(s, GameColorTheme.GameColorThemeSettings.ButtonBevelOverlay);
        }

        if (s == null)
        {
            Debug.LogError("No sprite found or created, something went horribly wrong", gameObject);
            return null;
        }

        s.type = UISprite.Type.Sliced;
        s.fillCenter = false;

        s.atlas = background.atlas;

        // For example, a background at depth 3 puts the overlay at depth 5, drawn above it.
        s.depth = background.depth + 2;

        return s;
    }

    protected virtual void SetOverlayTheme(UISprite overlaySprite, GameColorTheme.GameColorThemeSettings themeSetting)
    {
        // setSprite is switched on so ApplyGameColorTheme also assigns the bevel sprite and border
        // for this setting.
        ApplyGameColorTheme theme = overlaySprite.GetOrAddComponent<ApplyGameColorTheme>();
        theme.setSprite = true;
        theme.applyColor = themeSetting;

        // The stretch is attached once, before ApplyColorTheme runs, because the border step there
        // returns early without a stretch that has a container.
        if (overlayStretch == null && background != null)
        {
            overlayStretch = overlaySprite.transform.GetOrAddComponent<UIStretch>();
            overlayStretch.widgetContainer = background;
            overlayStretch.style = UIStretch.Style.Both;
        }

        theme.ApplyColorTheme();
    }

    protected GameObject MakeDefaultSprite(int defaultDepth = 10, float scaleX = 200, float scaleY = 64)
    {
        // Instantiates the DefaultBackgroundSprite resource as a Background child. Width and
        // height are set through local scale, which is also how size is measured.
        GameObject template = Resources.Load("prefabs/DefaultBackgroundSprite") as GameObject;
        
        GameObject goh = NGUITools.AddChild(gameObject, template);
        UISprite sprite = goh.GetComponent<UISprite>();
        sprite.depth = defaultDepth;
        goh.transform.localScale = new Vector3(scaleX, scaleY, 1);
        goh.name = "Background";

        return goh;
    }

    protected void SetColor(Color color)
    {
        // Setting None first makes later ApplyColorTheme calls return early, so the direct color
        // assigned next stays in place.
        backgroundApplyColorTheme.applyColor = GameColorTheme.GameColorThemeSettings.None;
        backgroundApplyColorTheme.ApplyColorTheme();
        background.color = color;
    }

    /// <summary>
    /// Prefers a direct child named Label, then falls back to the first UILabel on this object or
    /// below it.
    /// </summary>
    private UILabel FindLabel()
    {
        UILabel l = null;

        Transform t = transform.Find("Label");
        if (t)
            l = t.GetComponent<UILabel>();

        if (!l)
            l = GetComponentInChildren<UILabel>();

        return l;
    }

    private UILabel InstantiateLabel(string labelText = "Button")
    {
        UILabel l = FindLabel();

        if (l == null)
        {
            GameObject template = Resources.Load("prefabs/DefaultLabel") as GameObject;
            GameObject goh = NGUITools.AddChild(gameObject, template);
            goh.transform.localScale = template.transform.localScale;
            l = goh.GetComponent<UILabel>();
        }

        l.name = "Label";
        l.text = labelText;

        // Each call shifts the label 10 units further down z, so a label that was found rather
        // than created is moved again every time.
        l.transform.localPosition = new Vector3(l.transform.localPosition.x, l.transform.localPosition.y, l.transform.localPosition.z - 10.0f);
        
        return l;
    }
    
    public virtual void ToggleLabel(bool useLabel)
    {
        if (label == null)
        {
            // Hiding only deactivates the label. Showing creates one from the DefaultLabel
            // resource only if none is found, nudges a new one 2 units down, and then reapplies
            // the theme.
            label = FindLabel();
        }

        if (!useLabel && label != null)
        {
            NGUITools.SetActive(label.gameObject, false);
        }
        else if(useLabel)
        {
            if (!label)
            {
                label = InstantiateLabel("Button");
                label.transform.localPosition = new Vector3(label.transform.localPosition.x, label.transform.localPosition.y - 2f, label.transform.localPosition.z);
            }
            else
            {
                NGUITools.SetActive(label.gameObject, true);
            }

            UpdateColorTheme();
        }
    }
}
