/*
 * Its OK button opens the save-progress popup with fields marked as new.
 */
using UnityEngine;

public class SuccessProgressPopup : MonoBehaviour {

	public void onClickOK(){
		MonoSingletonSelfGenerating<SaveGameManager>.Instance.showNewProgressInfo();
	}
}
