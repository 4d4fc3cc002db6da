/*
 * On each enable, walks platformsToDisable and sets this object's active state to setToValue for
 * every ANDROID entry. IOS, KINDLE and DESKTOP entries have no effect.
 */
using UnityEngine;

public class DisableObjectOnPlatform : MonoBehaviour {

	public enum Platform
	{
		IOS,
		KINDLE,
		ANDROID,
		DESKTOP
	}
	
	public Platform[] platformsToDisable;
	public bool setToValue;

	void Start () {
	
	}

	void OnEnable () {
		foreach (Platform platform in platformsToDisable)
		{
			switch (platform)
			{
				case Platform.IOS:
					break;
				case Platform.ANDROID:
					NGUITools.SetActive(gameObject, setToValue);
					break;
				case Platform.KINDLE:
					break;
				case Platform.DESKTOP:
					break;
			}
		}
	}	

	void Update () {
	
	}
}
