/*
 * Ties a scene object to a named entry in FeatureLocker. Against the player's level it shows or
 * hides either the object itself or a separate lock overlay, and it can open the feature by
 * sending "OnClick" through its hierarchy. It subscribes to FeatureLocker's static check event in
 * Awake; SetUp loads the unlock level from the matching LockedFeature, and only features with
 * launch options join the launch event and list. A pending static featureToLaunch is honoured in
 * Start, so a launch requested before this object existed still fires.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FeatureCreeper : MonoBehaviour
{
    [HideInInspector]
    public string featureName = string.Empty;
    
    public bool hidesInstead;
    
    public GameObject lockObject;



    /// <summary>
    /// This stays 0 until SetUp copies a level from the feature list, so Start treats 0 as "not yet
    /// set up".
    /// </summary>
    private int unlockLevel;

    private bool launchOptions;

    private bool alreadyUnlocked;

    private bool isReady;

    private bool isGameScene;

    void Awake()
    {
        RegisterCheck();
    }

    /// <summary>
    /// A level-0 creeper has not received the data-ready broadcast yet, so it sets itself up and
    /// applies the lock state now.
    /// </summary>
    private void Start()
    {
        if (this.unlockLevel == 0)
        {
            FeatureCheck(true);
        }

		if (FeatureLocker.featureToLaunch != string.Empty) {
			LaunchFeature(FeatureLocker.featureToLaunch);
		}
    }

    private void OnDestroy()
    {
        UnregisterCheck();
        UnregisterLaunch();
    }

    private void RegisterCheck()
    {
        FeatureLocker.CheckFeatureCreepers += FeatureCheck;
    }

    private void RegisterLaunch()
    {
        FeatureLocker.LaunchFeatureCreepers += LaunchFeature;
        FeatureLocker.Instance.RegisteredLaunchCreeps.Add(this);
    }

    private void UnregisterCheck()
    {
        FeatureLocker.CheckFeatureCreepers -= FeatureCheck;
    }

    private void UnregisterLaunch()
    {
        FeatureLocker.LaunchFeatureCreepers -= LaunchFeature;
        if (FeatureLocker.Instance != null)
        {
            FeatureLocker.Instance.RegisteredLaunchCreeps.Remove(this);
        }   
    }

    /// <summary>
    /// If featureName is not in the feature list, only this component is removed; Destroy triggers
    /// OnDestroy, which also unsubscribes from the check event. The unregister before the register
    /// keeps the launch event and list from holding this creeper twice when SetUp runs again.
    /// </summary>
    private void SetUp(FeatureLocker.LockedFeature feature)
    {

        if (feature == null)
        {
            UnregisterLaunch();
            Destroy(this);
            return;
        }

        this.unlockLevel = feature.unlockLevel;
        this.launchOptions = feature.launchOptions;
        if (this.launchOptions)
        {
            UnregisterLaunch();
            RegisterLaunch();
        }
    }

    private void FeatureCheck(bool init = false)
    {
        if (init)
        {
            SetUp(FeatureLocker.Instance.GetFeatureFromName(featureName));
        }


        CheckLock();
    }



    /// <summary>
    /// The launch is one-shot: it clears the pending static name and unsubscribes, so a later
    /// broadcast of the same name does nothing.
    /// </summary>
    public void LaunchFeature(string launchName)
    {
        if (this.launchOptions && launchName == this.featureName)
        {
            try
            {
                if (null != this.gameObject)
                {
                    RecurisivelySendMessage(this.transform);
                }
            }
            catch (Exception)
            {
                Debug.LogError("Attempting to launch " + launchName + " but a FeatureCreeper had a null gameObject.");
            }
            FeatureLocker.featureToLaunch = string.Empty;
            UnregisterLaunch();
            
        }
    }

    /// <summary>
    /// This sends "OnClick" to this transform and to every descendant, depth first, so any click
    /// handler in the hierarchy reacts as if clicked.
    /// </summary>
    void RecurisivelySendMessage(Transform t)
    {
        t.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        if (t.childCount > 0)
        {
            foreach (Transform child in t)
            {
                RecurisivelySendMessage(child);
            }
        }
    }

    public int GetUnlockLevel()
    {
        return this.unlockLevel;
    }

    public bool IsFeatureUnlocked()
    {
        if (FeatureLocker.Instance.PlayerLevel >= this.unlockLevel)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Once the level is reached the creeper unsubscribes from checks and stops re-evaluating.
    /// Without a lockObject, hidesInstead inverts the visibility: the object is hidden when
    /// unlocked and shown while locked.
    /// </summary>
    private void CheckLock()
    {
        if (alreadyUnlocked)
        {
            return;
        }
        else
        {
            if (FeatureLocker.Instance.PlayerLevel >= this.unlockLevel)
            {
                alreadyUnlocked = true;
                UnregisterCheck();
                if (lockObject != null)
                {
                    NGUITools.SetActive(lockObject, false);
                }
                else
                {
                    NGUITools.SetActive(this.gameObject, hidesInstead ? false : true);
                }

            }
            else
            {
                if (lockObject != null)
                {
                    NGUITools.SetActive(lockObject, true);
                }
                else
                {
                    NGUITools.SetActive(this.gameObject, hidesInstead ? true : false);
                }

            }
        }
    }
}
