/*
 * On each enable, builds a message dictionary with option "settings" and action "open".
 */
using UnityEngine;
using System.Collections.Generic;

public class SettingsWindow : MonoBehaviour {
	void OnEnable() {
		var messageData = new Dictionary<string, object>();
		messageData.Add("option", "settings");
		messageData.Add("action", "open");
	}
}
