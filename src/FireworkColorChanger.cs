/*
 * Each enable starts a firework burst. After 0.1 s it emits one particle every repeatTime seconds
 * and gives all child particle systems one new random colour every colorChangeTime seconds. After
 * durationTime it stops emission and both repeats, waits 3 s more, then deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class FireworkColorChanger : MonoBehaviour {
	
	public ParticleSystem PS;
	public float repeatTime = 1.0f;
	public float colorChangeTime = 0.7f;
	public float durationTime = 3.0f;
	
	private Color GetRandomColor
	{
		get
		{  
			Color c = new Color(Random.Range(0f,1f), Random.Range(0f,1f), Random.Range(0f,1f), 1.0f);
			return c;
		}
	}
	
	void OnEnable() {
		StartCoroutine(DoEffect(durationTime));
	}
	
	public IEnumerator DoEffect(float duration) {
		if(gameObject.activeSelf)
			gameObject.SetActive(true);
		
		EmitRepeat(.1f, repeatTime);
		
		ColorChangeRepeat(.1f, colorChangeTime);
		
		yield return new WaitForSeconds(duration);
		PS.enableEmission = false;
		
		// Cancels both the emit and colour repeats together.
		CancelInvoke();
		
		// Lets particles already emitted play out before the object turns off.
		yield return new WaitForSeconds(3);
		
		
		gameObject.SetActive(false);
	}

	public void SetActive(bool trueOrFalse) {
		gameObject.SetActive(trueOrFalse);
	}
	
	void EmitNow()
	{
		PS.Emit(1);
	}
	
	void EmitRepeat(float delay, float rate)
	{
		InvokeRepeating("EmitNow", delay, rate);
	}
	
	void ColorChangeRepeat(float delay, float rate)
	{
		InvokeRepeating("ColorChange", delay, rate);
	}
	
	void ColorChange()
	{
		
		Color c = GetRandomColor;
		
		ParticleSystem[] particles = 	transform.GetComponentsInChildren<ParticleSystem>();
		
		for(int i = 0; i < particles.Length; i++)
		{
			particles[i].startColor = c;
		}
	}
}
