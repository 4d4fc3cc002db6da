/*
 * Asks for full screen while this object is enabled and leaves it on disable, except while the
 * application is quitting.
 */
using UnityEngine;

public class FullScreenWhileEnabled : MonoBehaviour {

	bool isQuitting = false;

	void OnEnable () {
		FullScreenManager.Instance.GoFullScreen(true, false);
	}

	void OnApplicationQuit(){
		isQuitting = true;
	}
	
	void OnDisable(){
		if(!isQuitting){
			FullScreenManager.Instance.GoFullScreen(false, false);
		}
	}
}
