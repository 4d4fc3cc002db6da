/*
 * Window variant of the nice widget. It finds or creates a Background child sprite, by default 500
 * by 400 at depth 3. It colors that sprite with the WindowGradientTop and WindowGradientBottom
 * settings, colors the label with the Window setting, keeps the box collider matched to the size,
 * and themes the overlay as a window bevel. OnCreated moves the collider's center to z 2 on the
 * first start.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[ExecuteInEditMode]
public class NiceWindow : NiceWidget
{
    [HeaderTitle("NICE", "WINDOW")]
    [SerializeField]
    private string header;
    private UISprite _background;


    protected void Start()
    {
        base.Start();
    }

    protected override void OnCreated()
    {
        base.OnCreated();

        boxCollider.center = new Vector3(boxCollider.center.x, boxCollider.center.y, 2.0f);
    }

    public override void UpdateColorTheme()
    {
        if (backgroundApplyColorTheme)
        {
            backgroundApplyColorTheme.applyColor = GameColorTheme.GameColorThemeSettings.WindowGradientTop;
            // Setting gradientColor makes ApplyGameColorTheme write the top color to color01 and
            // the bottom color to color.
            backgroundApplyColorTheme.gradientColor = GameColorTheme.GameColorThemeSettings.WindowGradientBottom;
            backgroundApplyColorTheme.ApplyColorTheme();
        }

        if (labelApplyColorTheme)
        {
            labelApplyColorTheme.applyColor = GameColorTheme.GameColorThemeSettings.Window;
            labelApplyColorTheme.ApplyColorTheme();
        }
    }

    public override void OnSizeChange()
    {
        base.OnSizeChange();
        // The collider follows size after the base call has rescaled the background and refreshed
        // the overlay.
        UpdateCollider();

        if (background)
        {

        }
    }

    public override UISprite background
    {
        get
        {
            if (_background == null)
            {
                _background = GetBackground();
            }

            return _background;
        }
    }

    public override void UpdateOverlay()
    {
        if (overlay)
        {
            // Applied before the base call so the overlay is re-themed as a window bevel,
            // replacing the button bevel setting GetOverlay gave it.
            SetOverlayTheme(overlay, GameColorTheme.GameColorThemeSettings.WindowBevelOverlay);
        }

        base.UpdateOverlay();
    }

    public void SetColor(Color color)
    {
        base.SetColor(color);
    }

    protected override UISprite GetBackground()
    {
        // Only a child named Background that carries a UISprite is reused; otherwise a new default
        // Background child is created.
        if (!_background)
        {
            Transform t = transform.FindChild("Background");

            if (t)
            {
                UISprite s = t.GetComponent<UISprite>();

                if (s)
                {
                    return s;
                }
            }
        }

        GameObject goh = MakeDefaultSprite(3, 500, 400);

        if (goh == null)
        {
            Debug.LogError("Unable to make default sprite.");
            return null;
        }

        UISprite creature = goh.GetComponent<UISprite>();

        if (creature == null)
        {
            Debug.LogError("Unable to make window background.");
            return null;
        }

        return creature;
    }
}
