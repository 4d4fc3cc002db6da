/*
 * Switches a static high-roller mode. Toggling flips isEnabled and plays each toggle tween
 * backward when the mode is enabled and forward when disabled. It also fires the particles, posts
 * OnHighRollerChange and, if a carousel is set, spins it. Both flags are static and persist across
 * scenes, so Start replays the transition when the mode is already on. In the editor, Space
 * toggles the mode.
 */
using UnityEngine;
using System.Collections;

public class HighRollerManager : MonoBehaviour
{
	public const string HIGHROLLER_JACKPOT = "HighRollerJackpot";
    public static bool isEnabled = false;
	public static bool isTransitioning = false;

	public UITweener[] toggleTweens;

	public MenuCarousel menuCarousel;
	public ParticleSystem transitionParticles;

	public float transitionTime = 1.2f;
	public float spinMenuSpeed = 200f;

	private int jackpotSeed = 3000;
	
	void Start ()
	{		
		initHighRollerJackpot();
		isTransitioning = false;
		
		if (isEnabled)
			doTransition();
	}

	void initHighRollerJackpot()
	{

	}

	void Update ()
	{
		if (Application.isEditor && Input.GetKeyDown(KeyCode.Space))
		{
			ToggleHighRollerMode();
		}
	}

	public void ToggleHighRollerMode()
	{
		isEnabled = !isEnabled;
		doTransition();
	}

	public bool getHighRollerMode()
	{
		return isEnabled;
	}

	void doTransition()
	{		
		foreach(UITweener t in toggleTweens)
		{
			t.delay = 0;
			t.duration = transitionTime;
			t.Play(!isEnabled);
		}

		if (transitionParticles != null)
		{
			transitionParticles.Play();
		}
		
		NotificationCenter.DefaultCenter.PostNotification(this, "OnHighRollerChange");
		
		if (menuCarousel != null)
		{
			StartCoroutine(transition());
		}
	}	

	IEnumerator transition()
	{
		isTransitioning = true;
		menuCarousel.DisableUserSpinning();
		// Torque is applied for the first half of transitionTime, with its sign taken from the new
		// mode. The carousel then coasts for the second half before user spinning returns. For
		// example, 1.2 s gives 0.6 s of torque and then a 0.6 s wait.
		float endTime = Time.time + (transitionTime / 2);

		while (Time.time < endTime)
		{
			menuCarousel.hinge.rigidbody.AddTorque(new Vector3(0f, isEnabled ? spinMenuSpeed : -spinMenuSpeed, 0f));
			yield return null;
		}

		yield return new WaitForSeconds(transitionTime / 2);

		isTransitioning = false;
		menuCarousel.EnableUserSpinning();
	}
}
