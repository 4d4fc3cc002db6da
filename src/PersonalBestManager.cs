using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PersonalBestManager : MonoBehaviour
{

	[SerializeField]
	private UILabel[] TopScoreLabels;
	
	[SerializeField]
	private Color regularColor;
	
	[SerializeField]
	private Color highlightColor;
	
	private List<decimal> topScores;
	
	
	/* UNITY */
	private void OnEnable()
	{
		/* If we already have contents, update the score board */
		if ( topScores != null && topScores.Count > 0 )
		{
			UpdatePersonalBestBoard();
		}
	}
	
	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver (this, "UpdatedFromServer");
	}
	
	private void UpdatedFromServer()
	{
		topScores.Clear();
		
		for( int i = 0; i < TopScoreLabels.Length; i++ )
		{
			decimal score = GetScore(i);
			
			topScores.Add( score );
			
			TopScoreLabels[i].text = ( score == 0 ? "-----------------" : score.ToString("#,##0") );
		}
	}
	
	// Use this for initialization
	private void Start ()
	{
		topScores = new List<decimal>();
		
		for( int i = 0; i < TopScoreLabels.Length; i++ )
		{
			decimal score = GetScore(i);
			
			topScores.Add( score );
			
			TopScoreLabels[i].text = ( score == 0 ? "-----------------" : score.ToString("#,##0") );
		}
	}
	
	
	/* PLAYER PREFS GLORPING */
	private decimal GetScore( int index )
	{
		if ( index < App.Player.Properties.highScores.Length )
		{
			return App.Player.Properties.highScores[index];
		}
		else
		{
			return 0;
		}
	}
	
	private void SetScore( int index, decimal score )
	{
		if ( index < App.Player.Properties.highScores.Length )
		{
			App.Player.Properties.highScores[index] = score;
		}
	}
	
	public bool IsHighScore( decimal newScore )
	{
		if ( newScore == 0 )
			return false;
		
		return ( topScores.Any( p=> p < newScore ) ? true : false );
	}
	
	public bool IsHighestScore(int newScore)
	{
		decimal max = 0;
		
		for ( int i = 0; i < topScores.Count; i++ )
		{
			if ( topScores[i] > max)
			{
				max = topScores[i];
			}
		}
		
		bool isHighScore = false;
		
		// check if its the very highest
		if ( newScore > max ) 
		{
			isHighScore = true;
		}
		
		return isHighScore;
	}
	
	
	public void HandleNewScore( int newScore )
	{
		if ( IsHighScore( newScore ) )
		{
			Debug.Log ( "IS HIGH SCORE STARTED" );
			AchievementsManager.UnlockAchievement(AchievementsManager.BLACKJACK_HIGH_SCORE);
			
			// Get the index of the high score
			int index	 = getIndexInScores(newScore);
			
			// Get the old score (what used to be index)
			decimal oldHighScore = topScores[index];

			// Set high score in index
			topScores[index] = newScore;
			
			
			// Check to see if the score is higher than others in the scale.
			CheckAgainstOtherScores( oldHighScore );
			
			// Update UI
			UpdatePersonalTopScores( true, index, newScore );
			
			// Update UI
			UpdatePersonalBestBoard();
			
			checkForGoal(newScore);
			
			// Save in preferences...
			App.Player.SaveState();
			
			Debug.Log ( "IS HIGH SCORE FINISHED" );
		}
	}
	
	private int getIndexInScores(decimal newScore)
	{
		for(int i = 0; i < topScores.Count; i++)
		{
			if(topScores[i] < newScore)
			{
				return i;
			}
		}
		
		return 0;
	}
	
	private void checkForGoal(int newScore)
	{
	}
	
	
	private void CheckAgainstOtherScores( decimal score )
	{
		if ( IsHighScore( score ) )
		{
			// get the index of the high score
			int index = getIndexInScores( score );
			
			// Get the old score (what used to be index)
			decimal oldHighScore = topScores[index];

			// Set new score
			topScores[index] = score;
			
			// Check again
			CheckAgainstOtherScores( oldHighScore );
		}
	}
	
	private void UpdatePersonalBestBoard()
	{
		for( int i = 0; i < TopScoreLabels.Length; i++ )
		{
			TopScoreLabels[i].text = ( topScores[i] == 0 ? "-----------------" : topScores[i].ToString("#,##0") );
			SetScore( i, topScores[i] );
		}
	}
	
	private void UpdatePersonalTopScores( bool isNewScore, int index, int newScore ){
		for(int i = 0; i < 3; i++)
		{
			TopScoreLabels[i].text = topScores[i].ToString("#,##0");
			regularColor.a = TopScoreLabels[i].alpha;
			TopScoreLabels[i].color = regularColor;
		}
		
		if(isNewScore && index < TopScoreLabels.Length)
		{
			TopScoreLabels[index].text = topScores[index].ToString("#,##0");
			highlightColor.a = TopScoreLabels[index].alpha;
			TopScoreLabels[index].color = highlightColor;
		}
	}
	
}
