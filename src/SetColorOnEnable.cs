/*
 * Sets the color of a UIWidget on this object on each enable, or only on the first when runOnce is
 * set. With runOnce, the first enable counts as done even when no widget exists.
 */
using UnityEngine;

public class SetColorOnEnable : MonoBehaviour {
	
	public Color color = Color.white;
	public bool runOnce = false;
	
	private bool ranAlready;

	public void OnEnable () {
		if(runOnce && ranAlready){
			return;
		}
		ranAlready = true;
	
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		if(widget!=null) {
			widget.color = this.color;
		}
	}
}
