/*
 * Keeps this object facing lookTarget, correcting once a second after Start and afterwards in
 * LateUpdate whenever baseTransform has moved.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LookAtRotation : MonoBehaviour{

	public Transform baseTransform;
	public Transform lookTarget;
	
	private Vector3 currentPosition = Vector3.zero;
	


	void Start () {
		StartCoroutine(yieldCorrectAngle() );
	}
	
	void LateUpdate () {
		if(currentPosition != baseTransform.position) {
			currentPosition = baseTransform.position;
			CorrectAngle();
		}
	}
	
	void CorrectAngle () {
		if(lookTarget != null) {
			Quaternion rotation = Quaternion.LookRotation(lookTarget.transform.position - this.transform.position);
		    // A slerp factor of 1 returns the target rotation, so the turn is immediate.
		    transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 1);
		}
	}
	
	IEnumerator yieldCorrectAngle() {
		yield return new WaitForSeconds(1f) ;
		CorrectAngle();	
	} 
	
}
