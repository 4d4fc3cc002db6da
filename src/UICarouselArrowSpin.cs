using UnityEngine;

public class UICarouselArrowSpin : MonoBehaviour {
	public UICarousel carousel;
	public HingeJoint hinge;

	public bool isCounterClockWise = false;
	
	//speed of rotation
	public float mForce = 100f;
	
	//target velocity on wheel
	public float mTargetVelocity = 90f;
	
	//Step once on click.
	public void OnClick () {
		StepHinge();
	}
	
	void StepHinge() {
		if(isCounterClockWise == false) carousel.StepOnceCW();
		else carousel.StepOnceCCW();
	}
}
