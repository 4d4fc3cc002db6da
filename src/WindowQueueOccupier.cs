/*
 * Stays active only while a proxied object is active, and switches itself off in the first Update
 * after the proxy is gone or inactive.
 */
using UnityEngine;

public class WindowQueueOccupier : MonoBehaviour 
{
	private GameObject myProxy;

	public void SetProxyAndEnable(GameObject objectToProxy)
	{
		myProxy = objectToProxy;
		NGUITools.SetActive(gameObject, true);
	}
	

	private void Update()
	{
		if (null == myProxy || !myProxy.activeInHierarchy)
		{
			NGUITools.SetActive(gameObject, false);
		}
	}

}
