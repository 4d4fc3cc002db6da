/*
 * Keeps the attached button disabled for a short delay each time the object is enabled, and again
 * after the app resumes from pause when runOnResume is set, then re-enables it through a delayed
 * Invoke.
 */
using UnityEngine;

[RequireComponent (typeof (UIButton))] 
public class DisableButtonUntilTime : MonoBehaviour {

	private UIButton button;
	public float seconds = 0.5f;
	public bool runOnResume = true;
	public float onResumeSeconds = 0.5f;
	
    private void Awake()
    {
        this.button = this.gameObject.GetComponent<UIButton>();
    }
    
    void OnEnable ()
    {
		this.button.isEnabled = false;
        // Cancels any pending re-enable, so only the latest delay counts.
        CancelInvoke();
        Invoke("EnableButton", this.seconds);
    }
    
    private void OnApplicationPause(bool paused)
    {
    	// Pausing, or resuming with runOnResume off, leaves the button as it is.
    	if(paused || !this.runOnResume)//only run if we just resumed
    		return;
    	
		this.button.isEnabled = false;
		CancelInvoke();
        Invoke("EnableButton", this.onResumeSeconds);		
    }
    
    void EnableButton ()
    {
        this.button.isEnabled = true;
    }
}
