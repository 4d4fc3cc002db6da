/*
 * Debug info panel that shows, every frame, the window roots and the active and queued window
 * names and counts reported by OtherWindowsManager.
 */
using UnityEngine;

public class DebugQueuedWindows : DebugInfoPanel {

	// Use this for initialization
	void Start () {

		NGUITools.SetActive(label.gameObject, false);
		this.AddInfo("Roots", this.GetWindowRoots(), false);
		this.AddInfo("Windows", this.GetWindowNames(), false);
	}
	
	// Update is called once per frame
	void Update () {
		this.UpdateInfo("Roots", this.GetWindowRoots(), false);
		this.UpdateInfo("Windows", this.GetWindowNames(), false);
	}

	string GetWindowNames(){
		// Bracketed hex codes are NGUI color markup, and [-] ends a color, so active and queued
		// entries appear in different colors.
		return "[AAFFBB]Active: [-]" + OtherWindowsManager.Instance.DebugGetActiveWindowsCount() + "  [77BB55]Queued: [-]" + OtherWindowsManager.Instance.DebugGetQueuedWindowsCount() + "\n\n"
			+ "[AAFFBB]" + OtherWindowsManager.Instance.GetActiveWindowNames() + "[-]\n"
			+ "[77BB66]" + OtherWindowsManager.Instance.GetQueuedWindowNames() + "[-]";
	}

	string GetWindowRoots() {
		return "[77BB55]Additional Roots (" + OtherWindowsManager.Instance.additionalRoots.Length + "): [-]\n"
			+ OtherWindowsManager.Instance.GetWindowRootNames() + "\n";
	}
}
