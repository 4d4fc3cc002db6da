/*
 * Runs even in edit mode. It draws a labelled marker where each listed device resolution's
 * bottom-right corner falls, plus the current screen size at the top left, which it also stores in
 * currentResolution.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class PlaybackWindowSizer : MonoBehaviour {
	
	public string currentResolution = string.Empty;
	
	private static KeyValuePair<int, int>[] resolutions = 
	{ 
		new KeyValuePair<int, int>( 320, 240 ),
		new KeyValuePair<int, int>( 400, 240 ),
		new KeyValuePair<int, int>( 800, 480 ),
		new KeyValuePair<int, int>( 854, 480 ),
		new KeyValuePair<int, int>( 960, 540 ),
		new KeyValuePair<int, int>( 1024, 600 ),
		new KeyValuePair<int, int>( 800, 600 ),
		new KeyValuePair<int, int>( 1200, 800 ),
		new KeyValuePair<int, int>( 1200, 800 ), 
		new KeyValuePair<int, int>( 1024, 768 ), 
		new KeyValuePair<int, int>( 960, 640 ) 
	};
	
	// Draws markers at common device resolutions
	private void OnGUI()
	{
		GUIStyle rightAlign = new GUIStyle();
		rightAlign.alignment = TextAnchor.LowerRight;

		
		foreach(KeyValuePair<int, int> res in resolutions)
		{
			// For 800x480 the label area spans x 745 to 795 and y 465 to 480, right-aligned just
			// above and left of the marker box at 793,473.
			GUILayout.BeginArea(new Rect( res.Key - 55, res.Value - 15, 50, 15));
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Label(res.Key + "x" + res.Value, rightAlign, GUILayout.ExpandHeight(true));
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
			
			GUI.Box(new Rect( res.Key - 7, res.Value  -7 , 5, 5), string.Empty);
		}
		
		
		GUI.Label(new Rect( 0, 0, 50, 20), Screen.width+"x"+Screen.height);
		
		this.currentResolution = Screen.width +"x"+Screen.height;
	}
	
}
