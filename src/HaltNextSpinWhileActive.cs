/*
 * Holds a SlotsEngine overlay while this object is enabled: it adds one on enable and removes it
 * on disable.
 */
using UnityEngine;

public class HaltNextSpinWhileActive : MonoBehaviour
{
	void OnEnable()
	{
		SlotsEngine.Instance.AddOverlay();
	}
	
	void OnDisable()
	{
		SlotsEngine.Instance.RemoveOverlay();
	}
}
