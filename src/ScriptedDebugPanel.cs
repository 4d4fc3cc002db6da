/*
 * Developer panel, kept active only on company devices or in the editor. Centering opens the
 * draggable content over a cancel background, and clicking that background resets the position and
 * hides the content after 0.2 seconds. It can also cycle the localization language.
 */
using UnityEngine;

public class ScriptedDebugPanel : MonoBehaviour {
	
	public UICamera camera;
	public UIDraggablePanel draggablePanel;
	public Transform draggableRoot;
	public float draggableCenterPositionX = 420;
	Vector3 draggableDefaultPosition;
	
	public UISprite logo;
	
	public GameObject cancelBG;
	
	static ScriptedDebugPanel _instance;
	public static ScriptedDebugPanel Instance{
		get{
			if(_instance == null){
				_instance = GameObject.FindObjectOfType(typeof(ScriptedDebugPanel)) as ScriptedDebugPanel;
			}
			return _instance;
		}
	}
	
	[Header("Auto Show On Company Devices")]
	public bool autoShowInLobby;
	public bool autoShowInGame;
	public ScriptedDebugPanelContent content;
	
	void Awake(){
		if(_instance == null){
			_instance = this;
		}
		content.generate();

		// Deactivating here does not stop the rest of Awake, so the cancel listener is still
		// registered.
		if( !AllowedDevices.CompanyDevice() && !Application.isEditor ) {
			NGUITools.SetActiveSelf(gameObject, false);
		}	


		NGUITools.SetActive(cancelBG, false);	
		UIEventListener.Get (cancelBG.gameObject).onClick += CancelBGOnClick;
		
		NGUITools.SetActive( draggablePanel.gameObject, false );
	}
	void Start(){
		
		draggableDefaultPosition = draggableRoot.localPosition;
		
		if(AllowedDevices.CompanyDevice()){
			ShowDebugTweakPanel(true);
		}
	}
	public void CancelBGOnClick( GameObject sender )
	{
		ResetWindowPosition();	
	}
	public void ShowDebugTweakPanel (bool state)
	{
		if( state ) {
			NGUITools.SetActive( draggableRoot.gameObject, state );
			NGUITools.SetActive( camera.gameObject, state );
		} if ( !state ) {
			ResetWindowPosition();
		}
	}				

	public void CenterWindowPosition ()
	{
		ShowDebugTweakPanel(true);
		NGUITools.SetActive( draggablePanel.gameObject, true );
		NGUITools.SetActive(cancelBG, true);
		draggableRoot.localPosition = new Vector3(draggableCenterPositionX, draggableDefaultPosition.y, draggableDefaultPosition.z);
	}
	void ResetWindowPosition(){
		NGUITools.SetActive(cancelBG, false);
		draggableRoot.localPosition = draggableDefaultPosition;
		// Cancelling first means repeated resets leave a single pending hide.
		CancelInvoke("HideContents");
		Invoke("HideContents", 0.2f);
	}
	void HideContents(){
		NGUITools.SetActive( draggablePanel.gameObject, false );
	}
	void OnDebugTweakPanelDontShowClicked(){
		ScriptedDebugPanelInstantiator scriptedPopupInstantiator = FindObjectOfType<ScriptedDebugPanelInstantiator>();
		if (scriptedPopupInstantiator){
			scriptedPopupInstantiator.DontShow(true);
		}
	}
	
	
	void NextLanguage (){
		// next becomes the index after the current language, and stays 0 if the current language
		// isn't found, which selects the first one.
		int next = 0;
		for (int i = 0; i < Localization.instance.languages.Length; i++){
			if (Localization.instance.languages[i].name == Localization.instance.currentLanguage){
				next = i+1;
			}
		}
		// The modulo wraps from the last language to the first: with three languages and the
		// current one at index 2, next is 3 and 3%3 is 0.
		Localization.instance.currentLanguage = Localization.instance.languages[next%(Localization.instance.languages.Length)].name;
		Debug.Log("Set Language to " + Localization.instance.currentLanguage);
	}
}
