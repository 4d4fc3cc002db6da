/*
 * Forwards presses on this item to the carousel, so pressing an item acts like pressing its hinge.
 */
using UnityEngine;
public class UICarouselDraggableItem : MonoBehaviour {
	public UICarousel carousel;
	
	
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(this.gameObject).onPress += OnHingePress;
	}
	
	void OnHingePress(GameObject sender, bool isPressed) {
		carousel.OnHingePress(sender,isPressed);
	}
}
