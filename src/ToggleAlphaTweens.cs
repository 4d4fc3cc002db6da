/*
 * Toggles a group of alpha tweens between a forward fade and a reversed fade on each click. Init
 * records each tween's delay and from/to values, and on the reverse pass the delays are mirrored
 * and from/to swapped so the last to appear fades first. Each click disables the button, which
 * ActivateCollider re-enables. Losing selection after a forward pass triggers the reverse fade.
 */
using UnityEngine;
using System;

public class ToggleAlphaTweens : MonoBehaviour
{
	public  Collider buttonCollider;
	public  TweenAlpha[] alphaTweens;
	
	private float[] delays;
	private float[] reversedCopy;
	private float[] to;
	private float[] from;
    private AnimationOrTween.Direction direction = AnimationOrTween.Direction.Forward;
	
	void Start()
	{
		this.Init();
	}
	
	void OnClick()
	{
		this.buttonCollider.enabled = false;
		SwitchDelays();
	}
	
	void OnSelect(bool isSelected)
	{
		if (enabled && direction == AnimationOrTween.Direction.Reverse && !isSelected)
		{
			OnClick();
		}
	}
	
	void Init()
	{
		delays = new float[alphaTweens.Length];
		to = new float[alphaTweens.Length];
		from = new float[alphaTweens.Length];
		
		for(int i = 0 ; i < alphaTweens.Length ; i++)
		{
			delays[i] = alphaTweens[i].delay;
			to[i]     = alphaTweens[i].to;
			from[i]   = alphaTweens[i].from;
		}
		
		// Mirrors the delays, so 0, 0.2, 0.4 become 0.4, 0.2, 0.
		reversedCopy = this.ReverseArray(delays);
	}
	
	void SwitchDelays()
	{
		for (int i = 0; i < alphaTweens.Length; i++)
		{
            bool needDisable = false;
			// On the reverse pass, a tween that has not reached its to alpha is not replayed; it
			// and every earlier tween are set to alpha 0 at once.
			if (direction == AnimationOrTween.Direction.Reverse)
			{
                if (alphaTweens[i].alpha != to[i])
                {
                    needDisable = true;
                }
				alphaTweens[i].delay = reversedCopy[i];
				alphaTweens[i].to    = from[i];
                alphaTweens[i].from  = to[i];
			}
			else
			{
				alphaTweens[i].delay = delays[i];
				alphaTweens[i].to    = to[i];
                alphaTweens[i].from  = from[i];
			}
			
			alphaTweens[i].Reset();
            if(needDisable)
            {
                alphaTweens[i].enabled = false;
                alphaTweens[i].alpha = 0;
                this.ChangeArrayFrom(i);
            }
            else
			    alphaTweens[i].Play(true);
		}
		// The flip happens after all tweens are set, so the next click uses the opposite
		// direction.
		direction = (direction == AnimationOrTween.Direction.Forward)  ? AnimationOrTween.Direction.Reverse :
						AnimationOrTween.Direction.Forward;
	}

    /// <summary>
    /// Hides every tween before endPos; for example, endPos 2 hides indices 1 and 0.
    /// </summary>
    void ChangeArrayFrom(int endPos)
    {
        for(int i = endPos-1 ; i >=0 ; i--)
        {
            alphaTweens[i].enabled = false;
            alphaTweens[i].alpha = 0;
        }
    }
	
	float[] ReverseArray(float[] original)
	{
		float[] reversed = new float[original.Length];
		for(int i = 0 ; i < reversed.Length ; i++)
		{
			reversed[i] = original[original.Length - 1 - i];
		}
		
		return reversed;
	}
	
	void ActivateCollider()
	{
		buttonCollider.enabled = true;
	}
}
