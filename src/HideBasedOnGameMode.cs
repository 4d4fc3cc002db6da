/*
 * Deactivates the object once, in Start, based on the current level's machine type. Each set flag
 * is checked in turn, and any one match hides the object, so the flags combine with OR. A
 * "hideIfNot" flag hides on every other type, so setting two of them, such as hideIfNotStacked and
 * hideIfNotKnight, hides the object on every machine type. Because the check runs only in Start,
 * changing the level or the flags later has no effect.
 */
using UnityEngine;

public class HideBasedOnGameMode : MonoBehaviour
{
	[Space (30f)]
	[Header ("Use of this script is NOT RECOMMENDED")]
	[Header ("try HideBasedOnReelSets instead")]
	[Space (10f)]
	public bool hideIfReelsOne;
	/// <summary>
	/// This flag is on by default, so an unconfigured component hides the object on Tumble
	/// machines.
	/// </summary>
	public bool hideIfTumbler = true;
	public bool hideIfNotTumbler;
	public bool hideIfStacked;
	public bool hideIfNotStacked;
	public bool hideIfBlazingReels;
	public bool hideIfNotBlazingReels;
	public bool hideIfFiveStar;
	public bool hideIfNotFiveStar;
	public bool hideIfKnight;
	public bool hideIfNotKnight;
	public bool hideIfPyramid;
	public bool hideIfNotPyramid;
	public bool hideIfStarburst;
	public bool hideIfNotStarburst;

	private void Start ()
	{
		// ReelsOne has no "hideIfNot" counterpart.
		if (hideIfReelsOne && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.ReelsOne) {
			NGUITools.SetActive (gameObject, false);
		}
		if (hideIfTumbler && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Tumble) {
			NGUITools.SetActive (gameObject, false);
		}
		if (hideIfNotTumbler && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.Tumble) {
			NGUITools.SetActive (gameObject, false);
		}
		if (hideIfStacked && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Stacked) {
			NGUITools.SetActive (gameObject, false);
		}
		if (hideIfNotStacked && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.Stacked) {
			NGUITools.SetActive (gameObject, false);
		}
		if (hideIfBlazingReels && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.BlazingSevens) {
			NGUITools.SetActive (gameObject, false);
		}
		if (hideIfNotBlazingReels && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.BlazingSevens) {
			NGUITools.SetActive (gameObject, false);
		}
		if (hideIfFiveStar && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.FiveStar) {
			NGUITools.SetActive (gameObject, false);
		}
		if (hideIfNotFiveStar && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.FiveStar) {
			NGUITools.SetActive (gameObject, false);
		}
		if (hideIfKnight && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Knight) {
			NGUITools.SetActive (gameObject, false);
		}
		if (hideIfNotKnight && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.Knight) {
			NGUITools.SetActive (gameObject, false);
		}
		if (hideIfPyramid && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Pyramid) {
			NGUITools.SetActive (gameObject, false);
		}
		if (hideIfNotPyramid && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.Pyramid) {
			NGUITools.SetActive (gameObject, false);
		}
		if (hideIfStarburst && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Starburst) {
			NGUITools.SetActive (gameObject, false);
		}
		if (hideIfNotStarburst && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.Starburst) {
			NGUITools.SetActive (gameObject, false);
		}
	}
}
