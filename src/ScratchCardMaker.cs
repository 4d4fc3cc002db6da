/*
 * On Awake, adds the scratcher prefab under the parent, gives it the upsell window, registers it
 * with the store view and places it at the configured depth.
 */
using UnityEngine;

public class ScratchCardMaker: MonoBehaviour {
	public GameObject parent;
	public GameObject scratcherToUse;
	public GameObject scratchCardUpsellWindow;

	public float zDepth = -1200f;
	
	void Awake () {
		CreateScratcher();
	}
	
	public void CreateScratcher () {
		GameObject scratcher				= scratcherToUse;
		ScratchCard SC					= NGUITools.AddChild(parent, scratcher, false).GetComponent<ScratchCard>();
		SC.scratcherUpsellWindow		= scratchCardUpsellWindow;
		MonoSingleton<StoreViewUI>.Instance.scratchCard	= SC;
		SC.transform.localPosition		= new Vector3(0, 0, zDepth);
	}
}
