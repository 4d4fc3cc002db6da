/*
 * Shows the current machine's number of paylines on the label on this object, set once at Start.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class MachineLinesLabel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		transform.GetComponent<UILabel>().text = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfLines.ToString() ;
	}

}
