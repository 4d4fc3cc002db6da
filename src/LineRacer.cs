/*
 * Moves a TrailRenderer object from one path point to the next with iTween. Each segment's
 * onComplete calls travelToNextPoint again by name, so the chain keeps going until iTween is
 * stopped. The bonus and scatter variants differ only in which sprite is shown and whether
 * particles play. StopEffect halts the motion and deactivates the object 1.2 seconds later.
 */
using UnityEngine;
using System.Collections;

public class LineRacer : MonoBehaviour {
	
	public TrailRenderer racerObject;
	public Transform[] pathPoints;
	private int currentPoint;
	private int previousPoint;
	public float time = 0.5f;
	public bool loop;
	public ParticleSystem particles;
	public GameObject racerMesh;
	public GameObject bonusSprite;
	public GameObject scatterSprite;
	public bool playAutomatically;
	public Color[] bonusColors = new Color[5];
	public Color[] scatterColors = new Color[5];
	

	void Start () {
		if(playAutomatically){
			StartEffectBonus();
		}
	}

	void Update () {
	
	}
	

	
	/// <summary>
	/// With three points the moves go 0→1 and 1→2. Then the index reaches 3. If looping, the next
	/// segment goes 2→0. If not looping, it pauses 2 seconds, snaps this object to point 0 and runs
	/// 0→1 again.
	/// </summary>
	IEnumerator travelToNextPoint () {
		previousPoint = currentPoint;
		currentPoint++;
		if(currentPoint >= pathPoints.Length){
			if(!loop){
				yield return new WaitForSeconds(2);
				previousPoint = 0;
				currentPoint = 1;
				gameObject.transform.position = pathPoints[previousPoint].position;
			} else {
				currentPoint = 0;
			}
		}
		
		// time is seconds per unit of distance. For example, a time of 0.5 and a distance of 4
		// give a 2-second segment at constant speed.
		float distance = Vector3.Distance(pathPoints[previousPoint].position, pathPoints[currentPoint].position);
		iTween.MoveTo(racerObject.gameObject, iTween.Hash("position", pathPoints[currentPoint], "time", time * distance, "delay", 0f, "easeType", iTween.EaseType.linear, "onComplete", "travelToNextPoint", "onCompleteTarget", gameObject)); 
	}
	
	void StartEffectBonus(){
		NGUITools.SetActive(bonusSprite, true);
		NGUITools.SetActive(scatterSprite, false);
		particles.Play();
		StartEffect();
	}
	
	void StartEffectScatter(){
		NGUITools.SetActive(bonusSprite, false);
		NGUITools.SetActive(scatterSprite, true);
		particles.Stop();
		StartEffect();
	}
	
	/// <summary>
	/// Resets both indices so the first segment is 0→1. CancelInvoke drops a pending Deactivate
	/// left by StopEffect, so a quick restart is not hidden.
	/// </summary>
	void StartEffect(){
		currentPoint = 0;
		previousPoint = 0;
		CancelInvoke();
		StartCoroutine(travelToNextPoint());
	}
	
	void StopEffect(){
		NGUITools.SetActive(bonusSprite, false);
		NGUITools.SetActive(scatterSprite, false);
		iTween.Stop(racerObject.gameObject);
		particles.Stop();
		Invoke("Deactivate", 1.2f);
	}
	
	void Deactivate() {
		NGUITools.SetActive(gameObject, false);
	}

}
