/*
 * Deactivates the object when the current level's machine type is in reelSets, or, with
 * invertNormalLogic, when it is not. The check runs at the lifecycle point chosen by doWhen. After
 * hiding, it can ask the nearest parent UITable and UIGrid to reposition. The default list holds
 * only ReelsOne.
 */
using UnityEngine;

public class HideBasedOnReelSets : MonoBehaviour
{
    public enum DoWhen { Awake, Start, OnEnable }
    public DoWhen doWhen = DoWhen.Start;
    [Tooltip("If this is checked objects will show instead of hide (if the reel matches one of the reelSets above), all else will be hidden")]
    public bool invertNormalLogic;
    [Tooltip("Call Reposition() function on parents (for UITable and UIGrid)")]
    public bool sendRepositionUpwards;

    public SlotMachine.MachineType[] reelSets = new SlotMachine.MachineType[] { SlotMachine.MachineType.ReelsOne };

    private void Awake ()
    {
        if (doWhen == DoWhen.Awake) {
            DoLogic ();
        }
    }

    private void Start ()
    {
        if (doWhen == DoWhen.Start) {
            DoLogic ();
        }
    }

    private void OnEnable ()
    {
        if (doWhen == DoWhen.OnEnable) {
            DoLogic ();
        }
    }

    /// <summary>
    /// With doWhen set to OnEnable, the check runs again each time the object is re-enabled. With
    /// Awake or Start it runs once per component.
    /// </summary>
    private void DoLogic ()
    {
        if (!invertNormalLogic) {
            if (HideIfSatisfied ()) {
                NGUITools.SetActive (gameObject, false);
                SendRepositionUpwards ();
            }
        }
        else {
            if (!HideIfSatisfied ()) {
                NGUITools.SetActive (gameObject, false);
                SendRepositionUpwards ();
            }
        }

    }

    public void SendRepositionUpwards ()
    {
        if (!sendRepositionUpwards) {
            return;
        }

        // The table and the grid are looked up separately, so an object under both repositions
        // both.
        UITable tempTable = NGUITools.FindInParents<UITable> (gameObject);
        if (tempTable) {
            tempTable.Reposition ();
        }

        UIGrid tempGrid = NGUITools.FindInParents<UIGrid> (gameObject);
        if (tempGrid) {
            tempGrid.Reposition (false);
        }
    }

    bool HideIfSatisfied ()
    {
        if (ContainsReelSet (LevelManager.CurrentLevel.machineType)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// This is a linear scan. An empty list returns false, so normal mode never hides and inverted
    /// mode always hides.
    /// </summary>
    public bool ContainsReelSet (SlotMachine.MachineType machine)
    {
        for (int i = 0; i < reelSets.Length; i++) {
            if (machine == reelSets [i]) {
                return true;
            }
        }
        return false;
    }
}
