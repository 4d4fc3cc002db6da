/*
 * Yaws rotationalTarget each physics step in proportion to the item's horizontal offset from its
 * parent divided by the carousel radius.
 */
using UnityEngine;


public class UICarouselItemTiltAngle : MonoBehaviour {
	public UICarousel carousel;
	public Transform rotationalTarget;
	public Camera cam;
	public float tiltAngle = 30.0f;
	public float damping = 60.0f;
	
	void Start () {
		if(null == carousel){
			carousel = NGUITools.FindInParents<UICarousel>(gameObject);
		}
	}
	
	
	void FixedUpdate () {
		CalculateRotation();
	}
	
	void CalculateRotation() {
		float radius = carousel.radius;
		float sinX = this.transform.parent.position.x - this.transform.position.x;
		
		
		float sinAngle = sinX / radius;
		// With tiltAngle 30 and an offset of half the radius, the target turns to -15 degrees.
		rotationalTarget.localRotation = Quaternion.Euler(new Vector3(0,-this.tiltAngle*sinAngle,0));
	}
}
