/*
 * Displays one timeline entry: the feature name, its unlock level and its icon sprite. A null
 * atlas leaves the prefab's atlas in place.
 */
using UnityEngine;

public class TimelineItem : MonoBehaviour {

    public UILabel featureLabel;
    public UILabel levelLabel;
    public UISprite iconSprite;

    public void SetUp(string featureName, int unlockLevel, string spriteName, UIAtlas atlas = null)
    {
        featureLabel.text = featureName;
        levelLabel.text = unlockLevel.ToString();
        if (atlas != null)
        {
            iconSprite.atlas = atlas;
        }
        iconSprite.spriteName = spriteName;
        iconSprite.MakePixelPerfect();
    }
}
