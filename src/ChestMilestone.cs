/*
 * Shows a reward amount next to a chest icon, can switch the icon to an opened look, and credits
 * the stored reward to the player when the pop-up is dismissed. SetUp must run first, because
 * DestroyPopUp credits the amount that SetUp stored.
 */
using UnityEngine;

public class ChestMilestone : MonoBehaviour {

    public UILabel rewardLabel;
    public UISprite chestIcon;

    public UIAtlas atlas;

    private int rewardAmount;

    public string closedSpriteName = "gift2";
    private string openSpriteName = "sprite_store_credits_6";

    /// <summary>
    /// Stores the reward for later crediting and formats it with thousands separators, so 12345
    /// shows as "+12,345". It also resets the icon to the closed sprite from the assigned atlas.
    /// </summary>
    public void SetUp(int reward)
    {
        rewardAmount = reward;
        rewardLabel.text = "+" + reward.ToString("#,##0");
        chestIcon.atlas = atlas;
        chestIcon.spriteName = this.closedSpriteName;
        chestIcon.MakePixelPerfect();
    }

    /// <summary>
    /// Credits the stored reward, then posts "UpdatePlayerStats" so that observers can refresh
    /// after the balance has changed. Only then does it hide and destroy the pop-up, so the reward
    /// is granted only through this call.
    /// </summary>
    public void DestroyPopUp()
    {
        App.Player.AddCredits(rewardAmount);
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
        NGUITools.SetActive(this.gameObject, false);
        NGUITools.Destroy(this.gameObject);
    }

    public void ShowOpen()
    {
        // MakePixelPerfect resizes the sprite to the opened sprite's native size, which may differ
        // from the closed one.
        chestIcon.spriteName = this.openSpriteName;
        chestIcon.MakePixelPerfect();
    }
}
