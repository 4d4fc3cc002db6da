using UnityEngine;

/// <summary>
/// Shows the player's level, experience percentage and experience bar. It refreshes on Start and
/// whenever the OnDataReady or UpdatePlayerStats notification arrives.
/// </summary>
public class LobbyExpUpdater : MonoBehaviour
{
    public UILabel PlayerLevel;
    public UILabel PlayerExperience;
    public UISlider ExpBar;

    private decimal displayExp;

    private void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(
            this,
            @"OnDataReady");

        NotificationCenter.DefaultCenter.AddObserver(
            this,
            @"UpdatePlayerStats");
    }

    private void Start()
    {
        DoUpdate();
    }

    void OnDataReady()
    {
        DoUpdate();
    }

    void UpdatePlayerStats()
    {
        DoUpdate();
    }

    private void DoUpdate()
    {
        PlayerLevel.text = App.Player.level.ToString();
        displayExp = App.Player.experience - 0.01M;
        // Example: displayExp 250 against 1000 needed gives 0.25, then floor(2500)/100 = 25, shown
        // as "25.00%". The value is capped at 100.
        PlayerExperience.text = string.Format("{0:F2}%", Mathf.Min(Mathf.Floor(ExperiencePercent() * 10000f) / 100, 100));
        // The bar is kept at no less than 0.01, so it never draws fully empty.
        ExpBar.sliderValue = Mathf.Max(ExperiencePercent(), 0.01f);
    }

    public float ExperiencePercent() {
        // A negative ratio is clamped to 0.
        return Mathf.Max((float)(displayExp / (decimal)Economy.xpNeeded), 0f);
    }

}
