/*
 * Plays paired position and rotation tweens forward on enable and hides the loading dialog.
 * Reverse plays them backward and deactivates the object after the first position tween's
 * duration. Rotation tweens pair with position tweens by index, so any beyond the position count
 * are skipped.
 */
using UnityEngine;

public class WeclomeEffect : MonoBehaviour
{
	public TweenPosition[] tweensP;
	public TweenRotation[] tweensR;
    
    void OnEnable()
    {
        // Reset after Forward makes each enable restart the tweens from the beginning.
        this.Forward();
        this.Reset();
        LoadingDialogPlugin.hide();
    }
		
	public void DisableMe()
	{
		this.gameObject.SetActive(false);
	}

	public void Reverse()
	{
		if(tweensP.Length > 0)
		{
			for(int i = 0 ; i < tweensP.Length ; i++)
			{
				tweensP[i].Play(false);
				if(i < tweensR.Length)
					tweensR[i].Play(false);
			}

			Invoke("DisableMe", tweensP[0].duration);
		}
	}
	
	public void Forward()
	{
		if(tweensP.Length > 0)
		{
			for(int i = 0 ; i < tweensP.Length ; i++)
			{
				tweensP[i].Play(true);
				if(i < tweensR.Length)
					tweensR[i].Play(true);
			}
		}
	}
	
	public void Reset()
	{
		if(tweensP.Length > 0)
		{
			for(int i = 0 ; i < tweensP.Length ; i++)
			{
				tweensP[i].Reset();
				if(i < tweensR.Length)
					tweensR[i].Reset();
			}
		}
	}
}
