using UnityEngine;

/// <summary>
/// The flash a flying coin makes where it lands (FlyToTarget plays it on arrival): its particles
/// and tweens start over.
/// </summary>
public class PlayCoinHighlight : MonoBehaviour
{
	public ParticleSystem highlightParticles;
	public UITweener[] highlightTweens = new UITweener[0];

	public void Play()
	{
		if (highlightParticles != null)
		{
			highlightParticles.Play();
		}
		foreach (UITweener tween in highlightTweens)
		{
			tween.Reset();
			tween.Play(true);
		}
	}
}
