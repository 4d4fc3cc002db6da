using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UICarousel : MonoBehaviour {
    const float PI = 3.14159f;

	/// <summary>
	/// Keeps track of last hinge position (used for re-skins)
	/// </summary>
	static float lastStopRotation = 0;
	
	public float hideAtZLandscape;
	public float hideAtZPortrait;

	bool hasStepped = false;
	bool isDragging;
	bool started = false;
	
	List<Transform> list = new List<Transform>();
	
	public List<Transform> CarouselList {
		get { return list; }
	}
	
	public HingeJoint hingeJoint;

	public bool repositionNow;
	
	public float widthPadding = 1.0f;
	public float radius = 1.0f;

	public bool autoRadius = true;
	public float springCutOffVelocity = 2.0f;
	public float springSnapAtVelocity = 12;
	public float nonDragSpringStrength = 60;
	public float ItemCount {
		get { return transform.childCount; }
	}
	
	
	/// <summary>
	/// Calculates a stop angle: Used only for snapping. Stops are all spaced evenly in a carousel
	/// </summary>
	/// <value>
	/// The stop angle.
	/// </value>
	public float StopAngle {
		get {
			return (360.0f/(Mathf.Max(this.ItemCount,1)));
		}
	}
	
	/// <summary>
	/// Gets the rotation of the hinge joint
	/// </summary>
	/// <value>
	/// The hinge angle.
	/// </value>
	public float HingeAngle {
		get { return hingeJoint.transform.localRotation.eulerAngles.y; }
	}
	
	/// <summary>
	/// Detects positive or negative spinning.
	/// </summary>
	/// <value>
	/// The spin direction.
	/// </value>
	public int SpinDirection {
		get { return (int)Mathf.Sign(hingeJoint.rigidbody.angularVelocity.y); }
	}
	
	void Awake(){
        if (hingeTween != null) {
            hingeTween.from = new Vector3(0, Mathf.Abs(lastStopRotation - 180), 0);
            hingeTween.to = new Vector3(0, lastStopRotation, 0);
        }
	}
	
	// Use this for initialization
	void Start () {
		Reposition();
		
		// Initialize callback system AFTER reposition
		if (null != hingeJoint ) {
			UIEventListener.Get(hingeJoint.gameObject).onPress += OnHingePress;
		} 
		else { 
			Debug.LogError(this+"(Start) hingeJoint is null");
		}
		started = true;
	}

	void OnEnable(){
		if (started && null != hingeJoint) {
			UIEventListener.Get(hingeJoint.gameObject).onPress += OnHingePress;
		}
	}

	void OnDisable(){
		if (null != hingeJoint) {
			UIEventListener.Get(hingeJoint.gameObject).onPress -= OnHingePress;
		} else {
			Debug.LogError(this+"(Disable) hingeJoint is null");
		}
	}
	
	/// <summary>
	/// During Dragging the hinge is disabled and releasing enables the hinge.
	/// </summary>
	/// <param name="sender">
	/// A <see cref="GameObject"/>
	/// </param>
	/// <param name="isPressed">
	/// A <see cref="System.Boolean"/>
	/// </param>
	public void OnHingePress(GameObject sender, bool isPressed) {
		isDragging = isPressed;
        if (!isDragging && !hasStepped && (!hingeJoint.useSpring && (Mathf.Abs(hingeJoint.velocity) <= springSnapAtVelocity))) {
			SpringHingeAtPosition(GetClosestStop(HingeAngle),nonDragSpringStrength);
        }
	}
	
	// Update is called once per frame
	void Update () {
		if(list.Count > 0) HideZ();
		if( repositionNow && ItemCount > 1) {
            repositionNow = false;
			Reposition();
		}
		
		//Auto snapping
		if(!isDragging){
			
			// HANDLE TRUE BOUNCE ONLY
			if(hingeJoint.useSpring  
			   && Mathf.Abs(hingeJoint.velocity) <= springCutOffVelocity
			   && Mathf.Abs(hingeJoint.velocity) > 0)
				{
					hasStepped = false;
					hingeJoint.useSpring = false;

			}
			// MAGNET
			else if ( 
			         !hasStepped &&
			         !hingeJoint.useSpring && 
			   			  (Mathf.Abs(hingeJoint.velocity) <= this.springSnapAtVelocity) && 
						  Mathf.Abs(hingeJoint.velocity) > this.springCutOffVelocity )
					{
						SpringHingeAtPosition(GetClosestStop(HingeAngle),3*this.springSnapAtVelocity);
			}
				
						
		}
		
	}
    public TweenRotation hingeTween;

    void OnTweenComplete() {
		SpringHingeAtPosition(GetClosestStop(HingeAngle),nonDragSpringStrength);
	}
	
	/// <summary>
	/// Rebuilds the item list from the child transforms and arranges the items around the carousel.
	/// </summary>
	public void Reposition(){
		// Create a LIST of transforms based on current child-transform count
		list.Clear();
		for(int i = 0; i < transform.GetChildCount(); ++i) {
			Transform child = transform.GetChild(i);
			list.Add(child);
		}
		
		// There is nothing left in the list.
		if(list.Count <= 0){
			Debug.LogWarning("transform child count is 0 when trying to reposition carousel");
			return;
		}
		
		
		// Now Reposition based on current list size;
		float stopAngle = 360.0f/list.Count;
		
		// Let's retrieve the first box collider and generate a width from that
		BoxCollider[] colliders = list[0].transform.GetComponentsInChildren<BoxCollider>(true);
		if( colliders.Length == 0 ){
			Debug.LogError("Couldnt find box collider");
			return;
		}
		
		// This circumfrence is based on boxcollider height and this transform's lossy XYZ X direction. 
		float circumfrence = transform.lossyScale.x * list[0].localScale.x * list.Count * (2 * widthPadding + colliders[0].size.x);

        if (autoRadius) {
			radius = circumfrence / (PI * 2.0f); // Circumfrence / 2PI * 100% (since widget size will be = lossyscale.
		}
		
		for(int i = 0; i < list.Count; ++i){
			list[i].localPosition = Vector3.zero;
			list[i].localRotation = Quaternion.Euler(0,-(stopAngle) * i,0);
			list[i].Translate(0,0,-radius);
		}
	}
	
	/// <summary>
	/// Sets the GO active based on "distances" from objects in list.
	/// </summary>
	void HideZ() {
		
		//If the hinge has rotated then loop through all the children and figure if they're off screen and then disable
		//otherwise enable, basically.
		if (hingeJoint.transform.hasChanged) {
			for (int i = 0; i < list.Count; i++) {
				
				//If the object in the list has no gameobject, than the object has DIED, yet in the carousel list. This is a BUG, and may happen
				//because of a poorly implemented resource leak, or a race-condition set of calls in the slot machine.
				if (list[i] == null || list[i].gameObject == null) {
					if(this.gameObject == null){
						Debug.LogError("For some reason some gameobject in "+this+"[ZOMBIE] list is null.");
					}
					else {
						Debug.LogError("For some reason some gameobject in "+this.gameObject.name+" list is null.");
					}
				}
				else { 
				   if(UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape){
						NGUITools.SetActive(list[i].gameObject,list[i].position.z < gameObject.transform.position.z - hideAtZLandscape ? true : false);
					}else{
						NGUITools.SetActive(list[i].gameObject,list[i].position.z < gameObject.transform.position.z - hideAtZPortrait ? true : false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Hinges at the specified indices.
	/// </summary>
	/// <param name="stopAngle">
	/// A <see cref="System.Single"/>
	/// </param>
	/// <param name="springStrength">
	/// A <see cref="System.Single"/>
	/// </param>
	public void SpringHingeAtPosition(float stopAngle, float springStrength){
		hingeJoint.useSpring = true;
		var spring = hingeJoint.spring;
		spring.targetPosition = stopAngle;
		spring.spring = springStrength;
		hingeJoint.spring = spring;
		hasStepped = true;		
	}
	
	private float GetClosestStop(float angle) {
		
		float HALF = (StopAngle/2);
		float begin = 0;
		
        for (; begin < 360; begin += StopAngle) {
        	if( begin + HALF > angle ){
				UICarousel.lastStopRotation = begin;
				return begin;
			}
        }
		UICarousel.lastStopRotation = begin;
        return begin;
	}
	
	public void StepOnceCW() {
		
		float stop = GetClosestStop(HingeAngle);
		if(stop >= 360) stop = 0;
		stop += this.StopAngle;
		
		var _spring = hingeJoint.spring;
		_spring.targetPosition = stop;
		_spring.spring = nonDragSpringStrength;
		hingeJoint.spring = _spring;
		StartCoroutine( HingeJointSpringGo() );
		hasStepped = true;			
	}
	
	public void StepOnceCCW() {
		
		float stop = GetClosestStop(HingeAngle);
		if(stop <= 0) stop = 360;
		stop -= this.StopAngle;
		if(stop <= 0) stop = 360;
		
		var _spring = hingeJoint.spring;
		_spring.targetPosition = stop;
		_spring.spring = nonDragSpringStrength;
		hingeJoint.spring = _spring;
		StartCoroutine( HingeJointSpringGo() );
		hasStepped = true;		
	}

	IEnumerator HingeJointSpringGo(){
		
		//Timed so that the spring reaches the target value.

        yield return new WaitForEndOfFrame();
		hingeJoint.useSpring = true;
	}
}
