/*
 * Plays the required UITweener forward or backward on request, with one Show overload filtered by
 * the configured ControlsType.
 */
using UnityEngine;

[RequireComponent(typeof(UITweener))] 

public class HideSpinControlsTween : MonoBehaviour
{	
	[SerializeField]
    private ControlsType controlsType;
	
	UITweener tween;

	void Awake()
	{
		tween = gameObject.GetComponent(typeof(UITweener)) as UITweener;
	}

	//play tweener for specific controls or all controls
	public void Show(bool state, ControlsType ifControlsType = ControlsType.SpinControls)
	{    	
        // In C#, a call that passes only state binds to Show(bool) below, which skips this type
        // check.
        if (controlsType == ifControlsType)
        {    
            tween.Play(state);
        }
	}

    public void Show(bool state)
    {
        tween.Play(state);
    }
	
    public enum ControlsType
    {
        SpinControls,
        TopStatusBar,
        Other
    }
}
