/*
 * Every frame, rewrites the attached label with the value chosen in the inspector: the player's
 * credits in the game's number format, or the player's level.
 */
using UnityEngine;

[RequireComponent (typeof (UILabel))]
public class DebugSetLabelToPlayerStat : MonoBehaviour {
	
	private UILabel label;
	
	public enum PlayerStatToShow
	{
		Credits,
		Level
	}
	
	[SerializeField] private PlayerStatToShow playerStatToShow;
	
	void Start (){
		
		label = GetComponent( typeof( UILabel ) ) as UILabel;
	}
	

	void Update () 
	{
		switch( playerStatToShow )
		{
			case PlayerStatToShow.Credits:
				label.text = App.Player.credits.ToString(Game.numberFormat);
			break;
			
			case PlayerStatToShow.Level:
				label.text = App.Player.level.ToString();
			break;
		}
		
	}
}
