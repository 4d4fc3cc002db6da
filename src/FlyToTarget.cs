/*
 * Tweens this object along a spline through a list of points and reports arrival. On the first
 * enable it builds the points from transformPath. If flyOnEnable is set, each enable resets the
 * local position and starts the flight. When the tween completes, TweenComplete sends
 * DestinationReached to this object and to an optional target, can post a named notification, can
 * fade the child sprite or texture to clear, and plays a PlayCoinHighlight if one is attached.
 */
using UnityEngine;
using System.Collections;
using System;

public class FlyToTarget : MonoBehaviour 
{
	public float time = 2;
	
	public bool flyOnEnable;
	public float flyDelay;
	public Transform[] transformPath;
	public Vector3 randomizePathPoint = Vector3.zero;
	public string postNotificationOnReached = string.Empty;
	public GoEaseType flyEaseType;
	public bool ignoreTimeScale;
	private bool isLocal;
	public GameObject destinationReachedTarget;
	Vector3 originalPos;
	
	private UISprite sprite;
	private UITexture texture;
	public bool setAlphaToZeroOnComplete;
	
	Vector3[] targets = new Vector3[0];
	PlayCoinHighlight disableEffect;
	
	public void Awake()
	{
		originalPos = transform.localPosition;
		
		if (setAlphaToZeroOnComplete) 
		{
			sprite = transform.GetComponentInChildren(typeof(UISprite)) as UISprite;
			texture = transform.GetComponentInChildren(typeof(UITexture)) as UITexture;
		}
		
		disableEffect = GetComponent<PlayCoinHighlight>();
	}
	
	public void OnEnable()
	{
		//reset position
		transform.localPosition = originalPos;
		// The path is built only while targets is empty, so the random offsets and the start point
		// are fixed at the first enable, and later enables reuse them.
		if(transformPath.Length > 0 && targets.Length == 0)
			SetFlyPath(transformPath);
		
		if(flyOnEnable)
		{
			// With a nonzero delay the tween is started from a coroutine after a zero-second wait;
			// the wait itself comes from setDelay inside Fly.
			if(flyDelay == 0)
				Fly(targets);
			else
			{
				// This cancels a yieldFly still pending from an earlier enable, so only one flight
				// starts.
				StopAllCoroutines();
				StartCoroutine(yieldFly(0));
			}
		}

		// This restores the full alpha that an earlier completion set to zero.
		if (setAlphaToZeroOnComplete) 
		{
			if (sprite != null) 
			{
				sprite.alpha = 1;
				sprite.color = Color.white;
			}
			if (texture != null)
			{
				texture.alpha = 1;
				texture.color = Color.white;
			}
		}
	}
	
	public void OnDestroy()
	{
		// Tweens targeting this transform are killed here, so none keeps running against a
		// destroyed object.
		Go.killAllTweensWithTarget(transform);
	}
	
	public void Fly( Vector3[] mPath )
	{
		Fly( mPath, null );
	}
	
	public void Fly( Vector3[] mPath, GameObject sendReachedEventTo )
	{
		// Storing the path means a later delayed flight or re-enable flies this same path.
		targets = mPath;
		
		// An empty path starts no tween, so TweenComplete and its DestinationReached messages
		// never fire.
		if(targets.Length > 0)
		{
		      var _spline = new GoSpline( targets );

			GoTweenConfig goConfig = new GoTweenConfig()
				.positionPath( _spline, false, GoLookAtType.None )
    			.setEaseType( flyEaseType )
				.setDelay( flyDelay )
    			.onComplete( (a) => TweenComplete() ); // executes whenever the Tween completes
						
			Go.to( transform, time, goConfig);
		}
		
		if(sendReachedEventTo != null) 
		{
			// A null receiver keeps whichever target was set before.
			destinationReachedTarget = sendReachedEventTo;
		}
	}
	
	IEnumerator yieldFly(float delay)
	{
		yield return new WaitForSeconds(delay);
		Fly(targets);
	}
	
	void SetFlyPath(Transform[] transforms)
	{
		// The array holds the path transforms plus the start point and two end control points; for
		// example, 2 transforms give 5 points: 0 control, 1 start, 2 and 3 waypoints, 4 control.
		targets = new Vector3[transforms.Length+3];
		targets[1] = transform.position;
		
		for(int i = 2; i<targets.Length-1; i++)
		{
			Vector3 pointRandom = Vector3.zero;
			// The last waypoint gets no random offset, so the flight always ends exactly on it;
			// each offset component is drawn between 0 and the matching component of
			// randomizePathPoint.
			if(i<targets.Length-2 && randomizePathPoint != Vector3.zero)
			{	
				pointRandom = new Vector3(UnityEngine.Random.Range(0,randomizePathPoint.x),
				                          UnityEngine.Random.Range(0,randomizePathPoint.y),
				                          UnityEngine.Random.Range(0,randomizePathPoint.z));
			}
			targets[i] = transforms[i-2].position+pointRandom;
		}
		
		//setup our beginning and ending stretch point
		targets[0] = targets[1] - (targets[2] - targets[1]);
		targets[targets.Length-1] = targets[targets.Length-2] - (targets[targets.Length-3] - targets[targets.Length-2]);
	}
	
	void TweenComplete()
	{
		gameObject.SendMessage("DestinationReached",SendMessageOptions.DontRequireReceiver);
		if(!string.IsNullOrEmpty(postNotificationOnReached))
			NotificationCenter.DefaultCenter.PostNotification(null,postNotificationOnReached);
		if(destinationReachedTarget != null)
			destinationReachedTarget.SendMessage("DestinationReached");

		if (setAlphaToZeroOnComplete) 
		{
			if (sprite != null) 
			{
				sprite.alpha = 0;
				sprite.color = Color.clear;
			}
			if (texture != null)
			{
				texture.alpha = 0;
				texture.color = Color.clear;
			}
		}
		
		if (disableEffect) 
		{
			disableEffect.Play ();
		}
	}
}
