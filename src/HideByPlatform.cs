/*
 * Deactivates its object on enable when hideOnAndroid is set; that is the only flag this code
 * checks.
 */
using UnityEngine;
using com.ether.extension;

public class HideByPlatform : MonoBehaviour 
{
	public bool hideOnIphone = true;
	public bool hideOnKindle = false;
	public bool hideOnAndroid = false;
	public bool hideInEditor = false;
	public bool hideInWebPlayer = false;
	
	private void OnEnable()
	{
		if(hideOnAndroid)
			NGUITools.SetActive(this.gameObject, false);
	}
}
