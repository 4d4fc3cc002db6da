/*
 * Collects an email address for the subscribe-by-email goal: input is stored as typed, and the
 * OnClickUpdateMail global event validates it. A valid address is saved to the player, the popup
 * closes, the goal's Action event is sent and, when the API is reachable, a data flush is
 * requested. After the address is saved, the helper's email condition no longer holds.
 */
using UnityEngine;

using Com.EpixCode.Util.Events;
using System.Text.RegularExpressions;

public class EmailCollectionPopUp : MonoBehaviour {

	[SerializeField] UILabel errorMessageLabel;
	[SerializeField] UILabel emailInputLabel;

	string userEmail = string.Empty;
	
	public void Awake()
	{
		this.AddGlobalEventListener("OnClickUpdateMail", OnClickUpdateMail);
    }
					
#region BUTON SETUP
	public void OnEnable()
	{
		NGUITools.SetActive(errorMessageLabel.gameObject, false);
		emailInputLabel.text = Localization.Localize("add_email_address","Email Address");
	}
#endregion BUTON SETUP
	
	public void OnEmailLabelInput(string input)
	{
		userEmail = input;
		NGUITools.SetActive(errorMessageLabel.gameObject, false);
	}
	
	public void OnClickUpdateMail(IEventObject obj)
	{				
		if (userEmail.Length == 0)
		{
			NGUITools.SetActive(errorMessageLabel.gameObject, true);
        }
		else if(!isValidEmail(userEmail))
		{
			NGUITools.SetActive(errorMessageLabel.gameObject, true);			
		}
		else
		{
			App.Player.Email = userEmail;
			App.Player.SaveState();

			NGUITools.SetActive(gameObject, false);
			DailyGoalsManager.sendEvent(GoalType.Action, 0, 0, BlackjackGoalSet.GOAL_SUBSCRIBE_BY_EMAIL);

			if (App.ApiRequester.Reachable()) {
				ServerHandler.Instance.RequestDataFlush(false);
			}
		}
	}
	
	bool isValidEmail(string email)
	{
		const string pattern = @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";
		Regex exp = new Regex(pattern, RegexOptions.IgnoreCase);
		return exp.IsMatch(email);
	}

	void OnDestroy() {
		this.RemoveGlobalEventListener("OnClickUpdateMail", OnClickUpdateMail);
	}
}
