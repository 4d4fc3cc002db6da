/*
 * Deactivates the object in Start when the player's level lies outside hideIfBelowLevel to
 * hideIfAboveLevel, both ends allowed. With the defaults, level 1 hides and level 2 shows.
 */
using UnityEngine;

public class HideBasedOnPlayerLevel : MonoBehaviour
{
    public int hideIfBelowLevel = 2;
    public int hideIfAboveLevel = 9999;

    bool ranOnce;
    
    void Start ()
    {

        // ranOnce makes any explicit second call to Start do nothing.
        if (ranOnce) {
            return;
        }
        ranOnce = true;

        if (App.Player.level < hideIfBelowLevel)
        {
            NGUITools.SetActive (gameObject, false);
        }
        if (App.Player.level > hideIfAboveLevel)
        {
            NGUITools.SetActive (gameObject, false);
        }
        
    }
}
