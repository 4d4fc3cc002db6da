/*
 * Builds one DebugLevelSelectButton for each LevelManager level under the required UIGrid, then
 * lays the buttons out. When a button reports a selection, it shows the chosen name and the fade
 * panel, if each is assigned.
 */
using UnityEngine;

[RequireComponent( typeof( UIGrid ) )]
public class DebugLevelSelectGrid : MonoBehaviour 
{
	private UIGrid grid;
	public DebugLevelSelectButton buttonPrefab;
	public UIPanel fullFadeScreenPanel;
	public UILabel debugNextLevelLabel;
	
	void Start ()
	{
		grid = GetComponent< UIGrid >();
	
		for( int i = 0; i < LevelManager.Instance.levels.Length; i++ )
		{
			GameObject button = NGUITools.AddChild( grid.gameObject, buttonPrefab.gameObject );
			// Appending the loop index gives each cloned button a distinct name.
			button.name = button.name + i;
			DebugLevelSelectButton levelButton = button.GetComponent< DebugLevelSelectButton >();
			levelButton.Setup( LevelManager.Instance.levels[ i ] );
		}
		
		grid.Reposition( false );
	}
	
	public void LevelSelected()
	{
		if ( debugNextLevelLabel )
		{
			debugNextLevelLabel.text = DebugLevelSelectButton.nextLevelToLoad;
		}
		if( fullFadeScreenPanel )
		{
			NGUITools.SetActive( fullFadeScreenPanel.gameObject, true );
		}
	}
}
