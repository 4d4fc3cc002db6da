/*
 * Collects a support id and link code and, on the global "sendRestoreProgressInfo" event, asks the
 * server to import progress under them. Enabling first checks connectivity and the player id, and
 * closes with an error popup if either fails. Otherwise it clears the inputs and adds an overlay,
 * which OnDisable removes. SaveGameManager handles the import result through observers registered
 * just before the request.
 */
using UnityEngine;
using System;
using Com.EpixCode.Util.Events;

public class RestoreProgressPopUp : MonoBehaviour {
	[SerializeField]
	private UILabel supportIdLabel;
	[SerializeField]
	private UILabel linkCodeLabel;
	[SerializeField]
	private UILabel errorMessage;

	private string supportId =string.Empty;
	private string linkCode =string.Empty;

	public void Awake()
	{
		this.AddGlobalEventListener("sendRestoreProgressInfo", 
			sendRecoverRequest);
	}
	public void OnEnable(){

	
		
		if (!App.ApiRequester.Reachable() ||
		    Application.internetReachability == NetworkReachability.NotReachable) {
			ConnectionlessPopupManager.GetWindow<ErrorPopup>().ShowErrorPopup(
			Localization.Localize("connection_failed"),
			Localization.Localize("connected_internet"));
			NGUITools.SetActive(gameObject,false);
			return;
		}

		// A player id of exactly one space is treated as unusable: the window closes and a data
		// flush is requested instead.
		if(App.Player.id == " "){
			ConnectionlessPopupManager.GetWindow<ErrorPopup>().ShowErrorPopup(
			Localization.Localize("connection_failed"),
			Localization.Localize("connected_internet"));
			NGUITools.SetActive(gameObject,false);

			ServerHandler.Instance.RequestDataFlush(false);
			
			return;
		}


		supportId =string.Empty;
		linkCode =string.Empty;
		// Clears any error left from a previous attempt; each input handler also hides it as the
		// player types.
		NGUITools.SetActive(errorMessage.gameObject,false);
		supportIdLabel.text = Localization.Localize("support_id") + " (ex. 1234-5678-9100)";
		linkCodeLabel.text = Localization.Localize("link_code");
		SlotsEngine.Instance.AddOverlay();

		}
		
	
	public void OnSupportIdInput(string input){

		NGUITools.SetActive(errorMessage.gameObject,false);
		supportId = input;
	}
	public void OnLinkCodeInput(string input){
		NGUITools.SetActive(errorMessage.gameObject,false);
		linkCode = input;
	}
	
	public void sendRecoverRequest(IEventObject obj){
		
		// Both fields must be non-empty before any format check.
		if(supportId.Length == 0 || linkCode.Length ==0){
			errorMessage.text = Localization.Localize("invalid_code", "Invalid Support Id or Link Code");
			NGUITools.SetActive(errorMessage.gameObject,true);
			return;
		}

		// Only the presence of a dash is checked, so "12-3" passes while "123456789100" is
		// rejected.
		if(!supportId.Contains("-")){
			errorMessage.text = Localization.Localize("invalid_support_id_dash", "Invalid Support Id, add dashes eg. 1234-5678-9100");
			NGUITools.SetActive(errorMessage.gameObject,true);
			return;
		}

		// Registered before the request so the import response or failure notification has a
		// listener; repeated calls register once.
		SaveGameManager.Instance.AddObserverImport();
		ServerHandler.Instance.importProgress(supportId,linkCode);

		// Closing here also triggers OnDisable, which removes the overlay added on enable.
		NGUITools.SetActive(gameObject,false);
	}


	public void OnDisable(){
		SlotsEngine.Instance.RemoveOverlay();
	}
	private void OnDestroy(){
		this.RemoveGlobalEventListener("sendRestoreProgressInfo",
			sendRecoverRequest);
	}
}
