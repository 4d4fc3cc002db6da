/*
 * On company devices, adds the tweak panel prefab as a child unless hiding is on; otherwise it
 * destroys itself. The flag is static, so hiding carries across instances.
 */
using UnityEngine;
using com.ether.extension;

public class DebugTweakPanelInstantiator : MonoBehaviour {
	
	[SerializeField] private GameObject tweakPanelPrefab;
	
	static bool dontShow =  false;
	
// Use this for initialization
	void Start () 
	{
		if(AllowedDevices.CompanyDevice()&&!dontShow)
		{
			NGUITools.AddChild(gameObject, tweakPanelPrefab);
		} else {
			Destroy(gameObject);
		}
	}
	
	public void DontShow(bool state){
		dontShow = state;
		if(state) this.transform.DestroyChildren();
	}
	
}
