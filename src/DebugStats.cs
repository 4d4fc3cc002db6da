/*
 * Screen-sized IMGUI overlay showing per-level play statistics read from PlayerPrefs keys, each a
 * prefix plus the level name. The columns sit side by side: name, spins, spent, won, each win
 * source as a percentage of spent, and total return. OnGUI refills totalSpent and totalWon while
 * drawing their columns, and the later percentage columns divide by those arrays, so the spent and
 * won columns must stay first. The X button deactivates the object.
 */
using UnityEngine;

public class DebugStats : MonoBehaviour
{
	public GUISkin guiSkin;
	private LevelManager levelManager;
	
	private float[] totalWon;
	private float[] totalSpent;
	
	private Vector2 scrollPosition = new Vector2();
	private Vector2 windowSize;
	
	public void Start()
	{
		levelManager = FindObjectOfType( typeof( LevelManager ) ) as LevelManager;
		
		if( levelManager != null )
		{
			// The arrays are sized once to the level count and exist only when a LevelManager was
			// found, matching the null check in OnGUI.
			totalWon = new float[levelManager.levels.Length];
			totalSpent = new float[levelManager.levels.Length];
		}
	}
	
	public void Update()
	{
	}
	
	public void OnGUI()
	{
		// Recomputed on every GUI call, so the area follows changes in screen size.
		windowSize = new Vector2( Screen.width, Screen.height );
		
		GUI.skin = guiSkin;
		GUILayout.BeginArea( new Rect( 0, 0, windowSize.x, windowSize.y ) );
		GUILayout.BeginHorizontal( GUILayout.Width( windowSize.x ) );
		scrollPosition = GUILayout.BeginScrollView( scrollPosition, GUILayout.Width( windowSize.x ), GUILayout.Height( windowSize.y ) );
		if( GUILayout.Button( "X", GUILayout.Width( 44 ), GUILayout.Height( 33 ) ) )
		{
			NGUITools.SetActive( gameObject,false );
		}

		if( levelManager == null )
		{
			GUILayout.Box( "No levelmanager found" );
		}
		else
		{
			GUILayout.BeginHorizontal();
			GUILayout.BeginVertical();
			GUILayout.Box( "Level" );
			for( int i = 0; i < levelManager.levels.Length; i++ )
			{
				GUILayout.Box( levelManager.levels[ i ].levelName );
			}
			GUILayout.EndVertical();
			
			GUILayout.BeginVertical();
			GUILayout.Box( "Spins" );
			for( int i = 0; i < levelManager.levels.Length; i++ )
			{
				GUILayout.Box( PlayerPrefs.GetInt( "totalSpins_" + levelManager.levels[ i ].levelName ).ToString( "n0" ) );
			}
			GUILayout.EndVertical();
			
			GUILayout.BeginVertical();
			GUILayout.Box( "Total Spent" );
			for( int i = 0; i < levelManager.levels.Length; i++ )
			{
				// A missing key reads as 0, so unplayed levels show zero spent and the later
				// columns skip their division.
				totalSpent[ i ] = PlayerPrefs.GetFloat( "totalSpent_" + levelManager.levels[ i ].levelName );
				GUILayout.Box( totalSpent[ i ].ToString( SlotsLiteGame.numberFormat ) );
			}
			GUILayout.EndVertical();
			
			GUILayout.BeginVertical();
			GUILayout.Box( "Total Won" );
			for( int i = 0; i < levelManager.levels.Length; i++ )
			{
				float won = PlayerPrefs.GetFloat( "totalWon_" + levelManager.levels[ i ].levelName, 0 );
				float wonInFreespin = PlayerPrefs.GetFloat( "totalWonFreeSpins_" + levelManager.levels[ i ].levelName, 0 );
				float wonInMiniGame = PlayerPrefs.GetFloat( "totalWonMiniGame_" + levelManager.levels[ i ].levelName, 0 );
				
				// Total won sums base, free-spin and minigame winnings; for example, 500 + 200 +
				// 100 gives 800.
				totalWon[ i ] = won + wonInFreespin + wonInMiniGame;
				
				GUILayout.Box( totalWon[ i ].ToString( SlotsLiteGame.numberFormat ) );
			}
			GUILayout.EndVertical();
			
			GUILayout.BeginVertical();
			GUILayout.Box( "Spin Wins" );
			for( int i = 0; i < levelManager.levels.Length; i++ )
			{
				float totalWonPercentage = 0;
				// The spent guard leaves 0% for levels with nothing spent instead of dividing by
				// zero.
				if( totalSpent[ i ] > 0 )
				{
					// For example, 450 won on base spins over 500 spent gives 90, shown by "##0.#"
					// as "90%".
					totalWonPercentage = PlayerPrefs.GetFloat( "totalWon_" + levelManager.levels[ i ].levelName ) / totalSpent[ i ] * 100;
				}
				GUILayout.Box( totalWonPercentage.ToString( "##0.#" ) + "%" );
			}
			GUILayout.EndVertical();
			
			GUILayout.BeginVertical();
			GUILayout.Box( "Free Spins" );
			for( int i = 0; i < levelManager.levels.Length; i++ )
			{
				float totalWonPercentage = 0;
				if( totalSpent[ i ] > 0 )
				{
					totalWonPercentage = PlayerPrefs.GetFloat( "totalWonFreeSpins_" + levelManager.levels[ i ].levelName ) / totalSpent[ i ] * 100;
				}
				GUILayout.Box( totalWonPercentage.ToString( "##0.#" ) + "%" );
			}
			GUILayout.EndVertical();
			
			
			GUILayout.BeginVertical();
			GUILayout.Box( "Mini game" );
			for( int i = 0; i < levelManager.levels.Length; i++ )
			{
				int timesPlayed = PlayerPrefs.GetInt( "totalPlaysMiniGame_" + levelManager.levels[ i ].levelName );
				
				float totalWonPercentage = 0;
				if( totalSpent[ i ] > 0 )
				{
					totalWonPercentage = PlayerPrefs.GetFloat( "totalWonMiniGame_" + levelManager.levels[ i ].levelName ) / totalSpent[ i ] * 100;
				}
				// The play count is shown in parentheses before the percentage, for example "(12)
				// 15.5%".
				GUILayout.Box( "(" + timesPlayed.ToString( "n0" ) + ") " + totalWonPercentage.ToString( "##0.#" ) + "%" );
			}
			GUILayout.EndVertical();
			
			GUILayout.BeginVertical();
			GUILayout.Box( "RTP Total" );
			for( int i = 0; i < levelManager.levels.Length; i++ )
			{
				float RTP = 0;
				if( totalSpent[ i ] > 0 )
				{
					// Uses the combined total from the won column; for example, 800 won over 1000
					// spent gives 80%.
					RTP = totalWon[ i ] / totalSpent[ i ] * 100;
				}
				GUILayout.Box( RTP.ToString( "##0.#" ) + "%" );
			}
			GUILayout.EndVertical();
			
			GUILayout.EndHorizontal();
		}
		
		GUILayout.EndScrollView();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();	
	}
	
	public void CloseWindow()
	{
		// Does not deactivate anything itself; it sends OnDoubleClick to this object and its
		// ancestors.
		SendMessageUpwards( "OnDoubleClick" );
	}
}
