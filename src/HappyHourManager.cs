/*
 * Shows the localized name of the current happy hour on miniDisplay and refreshes it every 30
 * frames instead of every frame.
 */
using UnityEngine;
public class HappyHourManager : MonoBehaviour {
    
    public UILabel miniDisplay;

    private int currentFrame;
    private int frameSkipper = 30;

    private void UpdateDisplay()
    {
        if (miniDisplay != null)
        {
            string key = SpecialsManager.GetCurrentHappyHour()["id"].ToString();
            miniDisplay.text = Localization.Localize(key, string.Empty);
        }        
    }

    void Update()
    {
        // currentFrame starts at 0, so the first refresh happens on the first Update, then at
        // frames 30, 60 and so on.
        if (currentFrame % frameSkipper == 0)
        {
            UpdateDisplay();
        }

        currentFrame++;
    }

}
