/*
 * Each frame writes the managed heap size to a UILabel on the same object. The component disables
 * itself when no label is found.
 */
using UnityEngine;

public class MemoryUseLabel : MonoBehaviour {

	private UILabel label;
	
	void Start () {
		label = base.gameObject.GetComponent<UILabel>();
		if ( !label )
		{
			Debug.Log("UtilityFramesPerSecond needs a UILabel component!");
			enabled = false;
			return;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Passing false reads the size without forcing a collection. For example, 1234567 bytes is
		// shown as "1,234,567" with the current culture's separator.
		label.text = System.GC.GetTotalMemory(false).ToString("#,###");
	}
}
