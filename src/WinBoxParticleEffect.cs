/*
 * Restarts a win box effect on each winning-line colour notification. A new line colour resets its
 * tweens, and the optional animation plays every time. With useColor, every particle system found
 * at Awake is cleared, tinted with the line colour and replayed.
 */
using UnityEngine;

public class WinBoxParticleEffect : MonoBehaviour
{
	[SerializeField]
	private Animation animationToPlay;
	[Tooltip("Use the current showing winning line color")]
	public bool useColor;
	private Color color = Color.white;
	
	private ParticleSystem[] particleSystems;	
	private OnDisableResetTween resetTweens;
	
	public void Awake()
	{
		resetTweens = GetComponent<OnDisableResetTween>();
		// Without includeInactive, only child systems active at Awake are collected.
		particleSystems = transform.GetComponentsInChildren<ParticleSystem>();
		
		NotificationCenter.DefaultCenter.AddObserver(this, "OnWinningLineColorChange");		
	}
	
	public void OnWinningLineColorChange(Notification notification)
	{
		if(color != LinesManager.Instance.GetLineColor(LinesManager.Instance.GetCurrentFlashingLine()))
		{
			color = LinesManager.Instance.GetLineColor(LinesManager.Instance.GetCurrentFlashingLine());
			if(resetTweens)
			{
				resetTweens.ResetEffectRecursively(resetTweens.transform);
			}
		}

	    if(animationToPlay)
	    {
	        animationToPlay.Play();
	    }
		if(useColor && particleSystems.Length > 0)
		{
			for(int i = 0; i < particleSystems.Length; i++)
			{
				particleSystems[i].Clear();			
				particleSystems[i].startColor = color;
				particleSystems[i].Play ();
			}
		}
	}
}
