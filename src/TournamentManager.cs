/*
 * Switches the scene between the normal and tournament layouts and finishes duels with the server.
 * DuelEnd saves the buy-in and score in fields, shows a loading result window and sends a PUT
 * request. DuelEndResponse reads those fields back to fill the window and record the duel in
 * history, so DuelEnd must run before it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TournamentManager : MonoBehaviour {
	private static TournamentManager mInstance;
	public TournamentWin tournamentWin;
	public GameObject tournamentHUD;
	public GameObject tournamentSetup;
	public GameObject[] otherUI;
	public DuelModeButton duelModebtn;

	public int endBuyin;
	public decimal endScore;
	public string lastDuelName = string.Empty;

	public static TournamentManager Instance {
		get {
			if(mInstance==null){
				// The instance is found in the scene on first access and cached until that object
				// is destroyed.
				mInstance = (TournamentManager) FindObjectOfType (typeof(TournamentManager));
			}
			return mInstance;
		}
		
	}

	void Start () {
		if (PlayerPrefs.HasKey ("GameMode") && PlayerPrefs.GetString("GameMode").Equals("TOURNAMENTS") ) {
			if( tournamentSetup != null ){
				tournamentSetup.SetActive(true);
			}
			// Deleting the key means the setup panel opens automatically only once for each stored
			// request.
			PlayerPrefs.DeleteKey("GameMode");
		}
	}

	public void OnClick () {
		tournamentSetup.SetActive(true);
	}

	public void ShowTournamentMode (bool trueFalse) {
		// Leaving tournament mode sends the play goal event.
		if (!trueFalse) {
			Debug.Log("GB: Tournaments! checking goal");
			checkForGoal ();
		}
		NGUITools.SetActive ( tournamentHUD, trueFalse );
		if (otherUI != null) {
			for (int i=0; i<otherUI.Length; i++) {
				MoveInsteadOfDisable mide = otherUI [i].GetComponent<MoveInsteadOfDisable> ();
				// Objects with MoveInsteadOfDisable are moved away; the others are deactivated
				// while tournament mode is on and reactivated when it ends.
				if(null != mide){
					mide.MoveAway( trueFalse );
				}else{
					NGUITools.SetActive(otherUI[i], !trueFalse);
				}
			}
		}
	}

	public void ShowTournamentWinnings (bool trueFalse){
		NGUITools.SetActive (tournamentWin.gameObject, trueFalse);
	}

	private void checkForGoal () {
		DailyGoalsManager.sendEvent (GoalType.Play, 3, 1m, null, true, null);
	}

	public void DuelEnd (int buyin, decimal score) {
		Debug.Log ("THE "+buyin+" CREDIT DUEL ENDED WITH A SCORE OF "+score);
		endBuyin = buyin;
		endScore = score;
		TournamentWin tw = ConnectionlessPopupManager.GetWindow<TournamentWin>();
		if(tw != null) {
			tw.SetLoading();
			ConnectionlessPopupManager.EnableWindow<TournamentWin>(128, true);
		}
		string endpoint = "/api/duels/" + buyin.ToString();
		Dictionary<string,object> postData = new Dictionary<string, object>();
		postData.Add("user_id", App.Player.id);
		postData.Add("score", (int)score);
		postData.Add("_method", "PUT");
		App.ApiRequester.DoPut(endpoint, postData, DuelEndResponse, ConnectionlessDialogWindow.Action_Okay_Cancel, false, false);
	}

	public void DuelEndResponse (string method, Dictionary<string,object> response) {
		Debug.Log("DUEL END RESPONSE!");
		
		TournamentWin tw = ConnectionlessPopupManager.GetWindow<TournamentWin>();
		if(response == null || !response.ContainsKey("success") || !((bool)response["success"])){
			if(tw != null) {
				// A missing or false success flag still shows a result: a loss at the original
				// buy-in against an opponent score 100 above the player's.
				tw.SetDuelInfo(0f, 2, endBuyin, "Player", (int)endScore + 100);
			}
		} else {
			float winnings  = 0f;
			int winOrLose   = 0;
			int realBuyin	= 0;
			if((bool)response["winner"]) {
				winOrLose   = 1;
				// A win pays 1.9 times the buy-in and records twice the buy-in; a buy-in of 500
				// gives 950 in winnings and a recorded 1000. Code 1 means a win and code 2 a loss.
				winnings    = (float)endBuyin * 1.9f;
				realBuyin	= (int)(endBuyin * 2f);
				App.Tracker.track(Events.DUEL_WIN + " " + endBuyin, "Amount", endBuyin * 1.9f);
			} else  {
				winOrLose   = 2;
				winnings    = 0f;
				realBuyin	= endBuyin;
			}

			if(tw != null) {
				tw.SetDuelInfo(winnings, winOrLose, realBuyin, response["dueler"].ToString(), int.Parse(response["dueler_score"].ToString()));
			}

			if(Blackjack.Instance != null) {
				Blackjack.Instance.AddTournamentHistory(lastDuelName, System.DateTime.Now, winOrLose, realBuyin, (int)winnings);
			}
		}
	}
}
