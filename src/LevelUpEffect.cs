/*
 * Shows a level-up popup: ShowLevelUp queues the object with the window manager and SetInfo fills
 * the level labels. Enabling the object starts DoEffect, which shakes and then waits for the black
 * bar tween's delay plus duration.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelUpEffect : MonoBehaviour
{
    
    public UILabel oldLevel;
    public UILabel newLevel;
    public shake shaker;
    public TweenAlpha blackBar;


    void OnEnable()
    {
        StartCoroutine(DoEffect());
    }

    public void ShowLevelUp()
    {
        AbstractWindowsManager.Instance.AddToQueue(gameObject);
    }

    public void SetInfo(int oldLvl, int newLvl, int rewardAmount)
    {
        // oldLevel is optional, but newLevel must be assigned.
        if (null != oldLevel)
        {
            oldLevel.text = oldLvl.ToString();
        }

        newLevel.text = newLvl.ToString();
    }

    public IEnumerator DoEffect()
    {
        if (shaker != null)
            shaker.Shake();
        if (null != blackBar)
        {
            yield return new WaitForSeconds(blackBar.duration + blackBar.delay);
        }
    }
}
