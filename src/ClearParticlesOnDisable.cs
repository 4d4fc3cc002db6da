/*
 * Clears the attached particle system each time the object is enabled, so particles left from
 * before are dropped.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ClearParticlesOnDisable : MonoBehaviour 
{
	private ParticleSystem particles;
	
	private void Awake()
	{
		particles = this.GetComponent<ParticleSystem>();
	}
	
	void OnEnable () {
		// Awake has already cached the component, so the RequireComponent attribute keeps this
		// lookup from coming back empty.
		particles.Clear();
	}
	// Update is called once per frame
	void Update () {
	}
}
