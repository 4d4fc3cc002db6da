/*
 * Replays a tween from its start whenever this object's live particle count falls; frames with
 * zero particles are ignored and leave the stored count unchanged.
 */
using UnityEngine;

public class ParticleCollision : MonoBehaviour
{
	int lastParticleCount = 0;
	public UITweener playTween;

	// Use this for initialization
	public void Start()
	{
	}
	
	// Update is called once per frame
	public void Update()
	{
		if (particleSystem.particleCount > 0)
		{
			if (particleSystem.particleCount < lastParticleCount)
			{
				playTween.Reset();
				playTween.Play(true);
			}
			
			lastParticleCount = particleSystem.particleCount;
		}
	}
}
