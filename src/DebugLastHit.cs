/*
 * Debug info panel row that shows the hierarchy path of the collider NGUI last hit, or "None",
 * refreshed every frame.
 */
using UnityEngine;

public class DebugLastHit : DebugInfoPanel {
	
	// Use this for initialization
	void Start () {
		NGUITools.SetActive(label.gameObject, false);
		this.AddInfo("LastHit:", GetLastHit(), false);
		
	}
	
	// Update is called once per frame
	void Update () {
		this.UpdateInfo("LastHit:", GetLastHit(), false);
	}
	
	string GetLastHit(){
		if (UICamera.lastHit.collider){
			// Double quotes are removed from the hierarchy path before it is shown.
			return NGUITools.GetHierarchy(UICamera.lastHit.collider.gameObject).Replace("\"", string.Empty);
		}
		else {
			return "None";
		}
	}
}
