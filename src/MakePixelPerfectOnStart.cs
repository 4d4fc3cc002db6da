/*
 * Once at Start, resizes the NGUI widget on this object to its pixel-perfect size, logging a
 * warning if there is no widget.
 */
using UnityEngine;

public class MakePixelPerfectOnStart : MonoBehaviour {

	private UIWidget widget;

	void Start () {
		widget = base.gameObject.GetComponent<UIWidget>();
		if (widget)
		{
			widget.MakePixelPerfect();
		}
		else
		{
			Debug.LogWarning("No widget found to make pixel perfect");
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
