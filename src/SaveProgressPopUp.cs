/*
 * Displays the player's support id and link code and mails them through the contacts plugin on the
 * global "sendSaveProgressInfo" event. On enable it closes with an error popup when offline.
 * Otherwise it registers the save-failure observer, requests a data flush and refreshes the label.
 */
using UnityEngine;
using pririto.plugins;
using Com.EpixCode.Util.Events;

public class SaveProgressPopUp : MonoBehaviour {

	[SerializeField]
	private UILabel linkCodeInfoLabel;
	public void Awake()
	{
		this.AddGlobalEventListener("sendSaveProgressInfo", 
			sendSaveProgressInfo);
	}
	public void OnEnable(){
		//this window should not be shown when there is no internet, so return if no connection
		if (!App.ApiRequester.Reachable() ||
		    Application.internetReachability == NetworkReachability.NotReachable) {
			ConnectionlessPopupManager.GetWindow<ErrorPopup>().ShowErrorPopup(
			Localization.Localize("connection_failed"),
			Localization.Localize("connected_internet"));
			NGUITools.SetActive(gameObject,false);
			return;
		}
		SaveGameManager.Instance.AddObserverServerFail();
		ServerHandler.Instance.RequestDataFlush(false);
		updateProgressInformation();
		
	}
	/// <summary>
	/// Builds two lines of "label: value"; with isNewInformation each label is prefixed by the
	/// localized "new_lower" text.
	/// </summary>
	public void updateProgressInformation(bool isNewInformation =false){
		
		string format = "{0}: {1}\n{2}: {3}";
		if(isNewInformation)
			format = Localization.Localize("new_lower") + " {0}: {1}\n" +Localization.Localize("new_lower") +" {2}: {3}";
		
		linkCodeInfoLabel.text = string.Format(format, Localization.Localize("support_id"),  App.Player.support,
		                                       						 Localization.Localize("link_code"), App.Player.linkCode);
	}
	

	
	public void sendSaveProgressInfo(IEventObject obj){

		// The subject template receives the game name; the body template receives the support id
		// and link code as arguments 0 and 1.
		string subject = string.Format(Localization.Localize("save_progress_mail_subject"),App.Config.gameName);
		string body = string.Format(Localization.Localize("save_progress_mail_body"),App.Player.support,App.Player.linkCode);

		Debug.Log("SaveProgressPopUp : sendSaveProgressInfo "+subject);

		ContactsPlugin.sendMail(subject,body);
	}
	
	private void OnDestroy(){
		this.RemoveGlobalEventListener("sendSaveProgressInfo",
			sendSaveProgressInfo);
	}
}
