/*
 * Deactivates the object on enable when the current game is in GameNames. With invert, it does so
 * only when the game is not in the list.
 */
using UnityEngine;

public class HideBasedOnGame : MonoBehaviour
{
    public SlotsLiteConstants.GameNames[] GameNames;
    public bool invert;
    
    void OnEnable ()
    {
        bool cleared = false;

        foreach(SlotsLiteConstants.GameNames tempGame in GameNames)
        {
            if (tempGame == SlotsLiteConstants.getGame())
            {
                if (!invert)
                {
                    NGUITools.SetActive (gameObject, false);
                }

                // cleared records a match, so the inverted check below knows the game was listed.
                cleared = true;
                break;
            }
        }

        if(invert && !cleared)
        {
            NGUITools.SetActive (gameObject, false);
        }
    }
}
