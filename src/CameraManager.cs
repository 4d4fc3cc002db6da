using System.Collections;
using UnityEngine;

/// <summary>
/// Switches the scene's cameras. CurrentlyActiveCamera is the enabled camera drawn on top (the
/// highest depth), CurrentlyActiveGameObject its object. EnableCamerasExcept turns every other
/// camera back on after a delay, leaving alone the one given and those under the object given.
/// </summary>
public class CameraManager : MonoSingletonSelfGenerating<CameraManager>
{
	public Camera CurrentlyActiveCamera
	{
		get
		{
			Camera top = null;
			foreach (Camera cam in FindObjectsOfType(typeof(Camera)) as Camera[])
			{
				if (cam.enabled && cam.gameObject.activeInHierarchy && (top == null || cam.depth > top.depth))
				{
					top = cam;
				}
			}
			return top;
		}
	}

	public GameObject CurrentlyActiveGameObject
	{
		get
		{
			Camera top = CurrentlyActiveCamera;
			return top != null ? top.gameObject : null;
		}
	}

	public void EnableCamerasExcept(Camera except, float delay, GameObject exceptObject)
	{
		StartCoroutine(DoEnableCamerasExcept(except, delay, exceptObject));
	}

	private IEnumerator DoEnableCamerasExcept(Camera except, float delay, GameObject exceptObject)
	{
		yield return new WaitForSeconds(delay);
		foreach (Camera cam in FindObjectsOfType(typeof(Camera)) as Camera[])
		{
			if (cam == except || (exceptObject != null && cam.transform.IsChildOf(exceptObject.transform)))
			{
				continue;
			}
			cam.enabled = true;
		}
	}
}
