/*
 * Places this UI object over a world object by projecting anchorTo through the world camera to
 * screen space and back through the UI camera. Cameras that aren't assigned are found among the
 * parents of this object and of anchorTo. With doOnce the placement runs once, in the first
 * LateUpdate; without it, it runs every LateUpdate.
 */
using UnityEngine;

public class WorldToScreenSpaceAnchor : MonoBehaviour 
{
	#region enspector
	public Transform anchorTo;
	[Tooltip("Perform anchor only on start, useful for HUD elements over objects that we want to remain at those positions")]
	public bool doOnce = true;
	#endregion
	#region private

	/// <summary>
	/// Set by the single doOnce placement; because doOnce is cleared at that moment, done is what
	/// keeps later frames from anchoring again.
	/// </summary>
	bool done = false;
	[Tooltip("camera associated to NGUI panel where object will be anchored to")]
	public Camera screenCamera;
	[Tooltip("camera associated with the object that will be anchored")]
	public Camera worldCamera;
	private bool lateUpdateOnce = false;
	public bool ignoreZ =false;
	private Camera ScreenCamera
	{
		get
		{
			if (screenCamera == null)
			{
				// This lazy fallback searches up from the root, whereas Start searches up from
				// this object.
				screenCamera = FindCameraInHierarchy(transform.root);
			}
			if (screenCamera == null)
			{
				Debug.LogError("screenCamera is null", gameObject);
			}
			return screenCamera;
		}
	}
	private Camera WorldCamera
	{
		get
		{
			
			if (worldCamera == null)
			{
				worldCamera = FindCameraInHierarchy(anchorTo);
			}
			if (worldCamera == null)
			{
				Debug.LogError("worldCamera is null", gameObject);
			}
			
			return worldCamera;
		}
	}
	#endregion

	#region monobehaviour
	private void Start()
	{
		if (anchorTo == null)
		{
			Debug.LogError("anchorTo is null", gameObject);
		}
		if (!screenCamera)
		{
			screenCamera	= FindCameraInHierarchy(transform);
			
		}
		if (!worldCamera)
		{
			worldCamera = FindCameraInHierarchy(anchorTo);
		}
	}

	private void LateUpdate()
	{
		if (doOnce)
		{
			doOnce = false;
			done = true;
			Anchor();
		}
		else
		{
			if (!doOnce && !done)
			{
				Anchor();
			}
		}
		if (lateUpdateOnce)
		{
			lateUpdateOnce = false;
			Invoke ("Anchor", 0.2f);
		}
	}
	#endregion

	#region public
	#endregion
	#region private
	public void Anchor()
	{
		Vector3 screenPoint = WorldCamera.WorldToScreenPoint(anchorTo.position);
		float z = 0;
		// With ignoreZ the local z from before the move is kept, so only x and y follow the
		// anchor; otherwise z comes from the screen point's depth converted through the UI camera.
		if (ignoreZ)
		{
			z = transform.localPosition.z;
		}

		transform.position = ScreenCamera.ScreenToWorldPoint(screenPoint);
		if (ignoreZ)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
		}
	}
	
	private Camera FindCameraInHierarchy(Transform t)
	{
		// GetComponentInParent checks the transform itself and then its ancestors; a null
		// transform gives null.
		Camera result = t != null ? t.GetComponentInParent<Camera>() : null;
		if (result == null)
		{
			Debug.LogError("Could not find camera");
		}
		return result;
	}
	#endregion

	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(transform.position, 0.05f);
	}
}
