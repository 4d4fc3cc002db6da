/*
 * Deactivates its own object in Awake or in Start, as chosen by the doWhen popup string. The
 * default is Awake.
 */
using UnityEngine;

public class DisableOnAwake : MonoBehaviour {
	
	bool onStart = false;
	
	[SerializeField] [Popup("On Start()", "On Awake()")] string doWhen = "On Awake()";
	
	void Awake () {
		if (doWhen == "On Awake()")
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
	
	void Start () 
	{
		if (doWhen == "On Start()")
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
}
