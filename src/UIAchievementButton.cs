/*
 * Activates its button group at start in every case, and opens the achievements display when
 * ButtonClicked is called.
 */
using UnityEngine;

public class UIAchievementButton : MonoBehaviour
{
    public GameObject buttonGroup;

    void Start()
    {
        CheckVisibility();
    }

    void CheckVisibility()
    {
        NGUITools.SetActive(buttonGroup, true);
    }

    public void ButtonClicked()
    {
        AchievementsManager.DisplayAchievements();
    }
}
