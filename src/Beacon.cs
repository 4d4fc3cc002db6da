/*
 * On Start, finds the one scene object with the configured tag, makes it a child of this object
 * and applies the serialized local position, rotation and scale. If no object or more than one
 * object matches, it logs an error and changes nothing.
 */
using UnityEngine;

#pragma warning disable 0108
public class Beacon : MonoBehaviour
{
	[SerializeField]
	private string ObjectTag;

	[SerializeField]
	private Vector3 childPosition = Vector3.zero;

	[SerializeField]
	private Quaternion childRotation = Quaternion.identity;

	[SerializeField]
	private Vector3 childScale = Vector3.one;

	private void Awake()
	{
		// Only logs when the Monolith singleton is absent; Start still runs afterwards.
		if (Monolith.Instance == null)
		{
			Debug.LogError("Error with monolith");
		}
	}

	private void Start()
	{
		GameObject[] array = GameObject.FindGameObjectsWithTag(ObjectTag);
		if (array.Length > 1)
		{
			Debug.LogError("More than one object has " + ObjectTag + " cannot reparent");
			return;
		}
		if (array.Length == 0)
		{
			Debug.LogError("Could not find object type of " + ObjectTag);
			return;
		}
		Transform transform = array[0].transform;
		// The parent is set first, so the local values that follow are relative to this object.
		transform.parent = base.gameObject.transform;
		transform.localPosition = childPosition;
		transform.localRotation = childRotation;
		transform.localScale = childScale;
	}
}
