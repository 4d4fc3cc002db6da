/*
 * Draws a yes/no box while active is true. Yes sets the player's level, experience, coins,
 * credits, ad flags, high scores, purchase record and bonus timers back to starting values, saves
 * them and posts UpdatePlayerStats; either button clears active.
 */
using UnityEngine;

public class DebugConfirmPopup : MonoBehaviour
{
    public GUISkin gs;
    public bool active;
    public Vector2 windowSize = new Vector2(300.0f, 300.0f);
    /// <summary>
    /// These styles are static, so every instance shares them and each Awake reconfigures the same
    /// objects.
    /// </summary>
    static GUIStyle labelStyle = new GUIStyle();
    static GUIStyle backgroundStyle = new GUIStyle();
    static string message = "Reset Player Data?";

    void Awake()
    {
        labelStyle.normal.textColor = Color.white;
        backgroundStyle.normal.background = new Texture2D((int)windowSize.x, (int)windowSize.y);
        backgroundStyle.normal.textColor = Color.black;
    }

    void OnGUI()
    {
        GUI.skin = gs;

        if (!active)
        {
            return;
        }

        // The area starts one third of the way across and down the screen and is 0.6 by 0.8 of
        // windowSize; the default 300 by 300 gives 180 by 240 pixels.
        GUILayout.BeginArea(new Rect(Screen.width * 0.333f, Screen.height * 0.333f, windowSize.x * 0.6f, windowSize.y * 0.8f));
        GUI.color = Color.white;
        GUILayout.BeginHorizontal(backgroundStyle);
        GUILayout.Label("Do you want to reset Player Data?");
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal(backgroundStyle);
        GUI.color = Color.white;
        if (GUILayout.Button("Yes", GUILayout.Height(44)))
        {
            App.Player.level = 1;
			Economy.setLevel(1);
            App.Player.experience = 0;
            App.Player.Properties.coins = Economy.initialCoins;
            // Subtracting the current balance before adding Economy.initialCredits always leaves
            // exactly the starting amount, e.g. 5,000 - 5,000 + initialCredits.
            App.Player.AddCredits(-App.Player.credits);
            App.Player.AddCredits(Economy.initialCredits);
			App.Player.no_ads = 1;
			App.Player.isNew = true;
            App.Player.Properties.highScores = new decimal[10];
            App.Player.TotalPurchase = 0;
            App.Player.MaxItemPurchased = " ";
            // The claim times are set 86,400 and 100,000 seconds before the current UTC time.
            App.Player.last_daily_credits  = System.DateTime.UtcNow.AddSeconds(-86400);
            App.Player.Properties.last_more_games_bonus = System.DateTime.UtcNow.AddSeconds(-100000);
			App.Player.Properties.FirstTimeAds = true;
            App.Player.SaveState();
            NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
			active = false;
        }

        if (GUILayout.Button("No", GUILayout.Height(44)))
        {
            active = false;
        }

        GUILayout.EndHorizontal();

        GUILayout.EndArea();
    }
}
