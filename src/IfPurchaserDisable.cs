/*
 * Shows or hides its own GameObject by purchaser status: purchasers get enableInstead and others
 * get its opposite, rechecked on awake, on data ready and on enable, but only once App.Player
 * exists.
 */
using UnityEngine;

public class IfPurchaserDisable : OnDataReadySubscriber {

	[SerializeField]
	bool enableInstead = false;

	protected override void DoAwake()
	{
		CheckToDisable();
		base.DoAwake();
	}

	protected override void DoOnDataReady()
	{
		CheckToDisable();
		base.DoOnDataReady();
	}
	
	void OnEnable(){
		CheckToDisable();
	}
	
	void CheckToDisable(){
		if(null != App.Player)
		{
			if(AdsWrapper.IsPurchaser()) {
				NGUITools.SetActive(this.gameObject, enableInstead);
			}else{
				NGUITools.SetActive(this.gameObject, !enableInstead);
			}
		}
	}
}
