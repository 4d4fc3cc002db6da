/*
 * Fills a fixed row of four timeline slots with the next features the player has yet to unlock.
 * The slots are created under the table in Start and filled by SetUpTimeLine, which FeatureLocker
 * also calls after each level-up. When no features remain, all slots are hidden and a completion
 * message is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class FeatureTimeLine : MonoBehaviour {

    public UITable table;
    public GameObject timeLinePrefab;
    public UILabel completeLabel;
    private bool isReady;
    /// <summary>
    /// Number of slots created; at most this many upcoming features are displayed.
    /// </summary>
    private int itemCount = 4;

    List<TimelineItem> timeLineList = new List<TimelineItem>();

	// Use this for initialization
	void Start () {

        CreateItems();
        SetUpTimeLine();
	}

    void CreateItems()
    {
        for (int i = 0; i < itemCount; i++)
        {
            GameObject featureItemGO = NGUITools.AddChild(table.gameObject, timeLinePrefab);
            featureItemGO.name = "timeline_" + i;
            TimelineItem ti = featureItemGO.GetComponent<TimelineItem>();
            timeLineList.Add(ti);
        }
        
        table.Reposition();
        isReady = true;
    }

    /// <summary>
    /// Does nothing until CreateItems has run. Slots beyond the number of upcoming features are
    /// hidden: with two features, slots 0 and 1 are filled and slots 2 and 3 are deactivated.
    /// </summary>
    public void SetUpTimeLine()
    {
        if (!isReady)
        {
            return;
        }
        if (this.timeLineList.Count == this.itemCount && FeatureLocker.Instance != null)
        {
            List<FeatureLocker.LockedFeature> timeLineFeatures = FeatureLocker.Instance.TimelineFeatures;
            if (timeLineFeatures.Count > 0)
            {
                completeLabel.text = string.Empty;
            }
            else
            {
                completeLabel.text = "ALL FEATURES UNLOCKED!";
            }
            for (int i = 0; i < itemCount; i++)
            {
                if (timeLineFeatures.Count > 0 && i < timeLineFeatures.Count)
                {
                    NGUITools.SetActive(this.timeLineList[i].gameObject, true);
                    FeatureLocker.LockedFeature lockedFeature = timeLineFeatures[i];
                    timeLineList[i].SetUp(lockedFeature.featureName, lockedFeature.unlockLevel, lockedFeature.spriteName, lockedFeature.spriteAtlas);
                }
                else
                {
                    NGUITools.SetActive(this.timeLineList[i].gameObject, false);
                }
            }
        }
    }
}
