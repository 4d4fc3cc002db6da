/*
 * Deactivates the object in Start when the level's machine type equals reelSet. With invert, it
 * does so when the type differs, so the object shows only on that type.
 */
using UnityEngine;

public class HideBasedOnReelSet : MonoBehaviour
{
    public SlotMachine.MachineType reelSet;
    public bool invert;
    
    void Start ()
    {
        if (!invert) {
            if (reelSet == LevelManager.CurrentLevel.machineType) {
                NGUITools.SetActive (gameObject, false);
            }
        } else {
            if(reelSet != LevelManager.CurrentLevel.machineType)
            {
                NGUITools.SetActive (gameObject, false);
            }
        }
        
    }
}
