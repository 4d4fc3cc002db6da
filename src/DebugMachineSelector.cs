/*
 * Immediate-mode debug window that lists every machine as a button, three per row, so a tester can
 * jump straight to one. Choosing a machine hides the window and marks the load as coming from the
 * menu. It then sets the level manager's current level and reloads the current scene.
 */
using UnityEngine;
public class DebugMachineSelector : MonoBehaviour {
	/// <summary>
	/// Captured in Awake, so the window keeps that size if the screen size
	/// later changes.
	/// </summary>
	private Vector2 windowSize;
	public Vector2 scrollPosition;
	public bool activate = false;
	public GUISkin guiSkin;
	
	private static GUIStyle labelStyle = new GUIStyle();
	private static GUIStyle backgroundStyle = new GUIStyle();
	
	private void Awake()
	{
		windowSize = new Vector2( Screen.width, Screen.height );
		labelStyle.normal.textColor = Color.green;	
		backgroundStyle.normal.background = new Texture2D( (int)(Screen.width * 0.5), (int)(Screen.height * 0.8));
	}
	
	public void OnGUI() 
	{
		GUI.skin = guiSkin;
		
		if(activate == false) return;
		
		GUI.color = new Color( 0.1f, 0.1f, 0.1f, 1.0f );
			
		GUILayout.BeginArea( new Rect( Screen.width * 0.2f, Screen.height * 0.1f, windowSize.x * 0.6f, windowSize.y * 0.8f));
		
		GUILayout.BeginHorizontal( backgroundStyle );
		
		GUI.color = Color.cyan;
		
		if(GUILayout.Button("X", GUILayout.Width(44), GUILayout.Height(33)))
		{
			activate = false;	
		}
		
		scrollPosition = GUILayout.BeginScrollView (scrollPosition);
		
		GUILayout.Label("__ Quick Load Machine __");
		
		GUILayout.BeginHorizontal();
		
		// List all the machines
		for(int i = 0; i < LevelManager.Instance.levels.Length; i++)
		{
			
			// At i = 0 this closes the row opened before the loop and opens a fresh one, which
			// keeps Begin and End calls balanced. Rows then break at 3, 6 and so on.
			if(i % 3 == 0) 
			{
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();	
			}
			
			if(LevelManager.Instance.levels[i].levelName == LevelManager.currentLevelName) 
			{
				GUI.color = new Color(0.8f, 0.9f, 1.0f);	
			}
			else 
			{
				GUI.color = new Color(0.3f, 0.9f, 1.0f);
			}
			
			if(GUILayout.Button( LevelManager.Instance.levels[i].levelName, GUILayout.Height(44)))
			{
				Debug.Log("Loading level "+ LevelManager.Instance.levels[i].levelName);
				
				activate = false;
				
				LevelAtlasLoader.loadedFromMenu = true;
				
				LevelManager.Instance.SetCurrentLevel(i, true);
				
				SLCWrapper.LoadLevel(Application.loadedLevel);
			}
		}
		
		
		GUILayout.EndHorizontal();
		
		
		GUILayout.EndScrollView();
		
		GUILayout.EndHorizontal();
		
		GUILayout.EndArea();
	}
	
	
	
}
