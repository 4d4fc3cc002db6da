/*
 * Self-generating singleton that owns the notification observers and popups around saving and
 * restoring progress. Two flags make observer registration idempotent, so the popups can call the
 * Add methods on every use without subscribing twice. Server failures and import results then open
 * error or success windows. It also schedules a save-progress popup a few seconds after the advice
 * check runs at level 30.
 */
using UnityEngine;

public class SaveGameManager : MonoSingletonSelfGenerating<SaveGameManager> {

	//show information at level 30
	private const int LEVELUP_ADVICE = 30;
	private const int DELAY_ADVICE =4;//seconds
	private bool observerServerFail = false;
	private bool observerImport = false;

	public void AddObserverServerFail(){
		if(!observerServerFail){
			NotificationCenter.DefaultCenter.AddObserver(this,"OnServerFailed");
			observerServerFail = true;
		}

	}

	public void AddObserverImport(){
		if(!observerImport){
		NotificationCenter.DefaultCenter.AddObserver(this,"OnServerImportFailed");
		NotificationCenter.DefaultCenter.AddObserver(this,"OnServerImportResponded");
		observerImport = true;
		}

	}

	/// <summary>
	/// Opens the save-progress window and relabels its fields as new, used after a successful
	/// restore.
	/// </summary>
	public void showNewProgressInfo(){
		SaveProgressPopUp popup  =ConnectionlessPopupManager.GetWindow<SaveProgressPopUp>();
		OtherWindowsManager.Instance.ShowWindow(popup.gameObject,10);
		popup.updateProgressInformation(true);
	}

	public void showSaveProgressAdvice(){

		// Exact equality: calling this at level 31 or above schedules nothing.
		if(App.Player.level == LEVELUP_ADVICE ){
			// Invoked by method name, so renaming onInvokeShowSaveProgressPopup silently breaks
			// the delay.
			Invoke("onInvokeShowSaveProgressPopup", DELAY_ADVICE);
		}
	}

	private void onInvokeShowSaveProgressPopup(){
		ConnectionlessPopupManager.EnableWindow<SaveProgressPopUp>(100);
	}


	private void OnServerFailed(Notification notif){
		
		ConnectionlessPopupManager.GetWindow<ErrorPopup>().ShowErrorPopup(
			Localization.Localize("error_save_title"),
			Localization.Localize("error_save_message"));
	}
	private void OnServerImportResponded(Notification notif){
		Debug.Log("OnServerResponded: RestoreProgressPopUp");
		ConnectionlessPopupManager.EnableWindow<SuccessProgressPopup>();
	}
	private void OnServerImportFailed(Notification notif){
		
		Debug.Log("RestoreProgressPopUp OnServerFailed");
		ConnectionlessPopupManager.GetWindow<ErrorPopup>().ShowErrorPopup(
			Localization.Localize("error_restore_title"),
			Localization.Localize("error_restore_message"));
	}
}
