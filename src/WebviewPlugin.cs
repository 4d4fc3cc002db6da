/*
 * Opens a URL in a native Android web view by calling a Java plugin's singleton. On a null URL or
 * any other platform it only logs a message.
 */
using UnityEngine;

/// <summary>
/// Android plugin to communicate between the game and an external webview (android.webkit).
/// </summary>
public class WebviewPlugin : MonoBehaviour {

	static AndroidJavaObject webviewPlugin;

	/// <summary>
	/// Open a webview with the specified url from the web or a local HTML file.
	/// </summary>
	/// <param name="url">URL.</param>
	public static void OpenWebview(string url){
		if (url == null) {
			Debug.Log ("URL was null, can't open that.");
			return;
		}
		if (Application.platform == RuntimePlatform.Android) {
			// The using blocks dispose the Java class and instance handles after the call, and the
			// instance is fetched through its static instance method on each call.
			using (AndroidJavaClass webviewClass = new AndroidJavaClass ("com.pririto.plugins.webview.WebviewPlugin")) {
				using (AndroidJavaObject webviewPlugin = webviewClass.CallStatic<AndroidJavaObject> ("instance")) {
					webviewPlugin.Call ("openWebview", new object[]{url});
				}
			}
		} else {
			Debug.Log ("WebviewPlugin not implemented on your platform");
		}
	}
}
