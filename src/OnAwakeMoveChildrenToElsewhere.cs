/*
 * At Start, moves this object's listed children, or all of its direct children when none are
 * listed, under another parent. It then sets each child's local position, rotation and scale per
 * axis, either to the value the child had before the move or to a configured value. ChildTransform
 * holds the configured targets next to the originals recorded at that moment, matched to children
 * by index. The new parent is elsewhereParent or, when that is empty and elsewhereIsMonolith is
 * set, the ConnectionlessPopupManager instance. Afterwards this object can destroy itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ChildTransform
{
	/// <summary>
	/// Records only the pre-move values; the targets keep their defaults of zero position, zero
	/// rotation and unit scale.
	/// </summary>
	public ChildTransform (Vector3 position, Vector3 rotation, Vector3 scale)
	{
		originalPosition = position;
		originalRotation = rotation;
		originalScale = scale;
	}

	public Vector3 Position = new Vector3();
	public Vector3 Rotation = new Vector3();
	public Vector3 Scale = new Vector3(1,1,1);
	
	[HideInInspector]
	public Vector3 originalPosition = new Vector3();
	[HideInInspector]
	public Vector3 originalRotation = new Vector3();
	[HideInInspector]
	public Vector3 originalScale = new Vector3();
}

public class OnAwakeMoveChildrenToElsewhere : MonoBehaviour
{
	[SerializeField]
	private Transform elsewhereParent;
	[SerializeField]
	private bool preservePosX;
	[SerializeField]
	private bool preservePosY;
	[SerializeField]
	private bool preservePosZ;
	[SerializeField]
	private bool preserveRotX;
	[SerializeField]
	private bool preserveRotY;
	[SerializeField]
	private bool preserveRotZ;
	[SerializeField]
	private bool preserveScaleX;
	[SerializeField]
	private bool preserveScaleY;
	[SerializeField]
	private bool preserveScaleZ;
	[Header("Apply New Local Transforms when reparenting")]
	[SerializeField]
	private List<ChildTransform> childTransforms;
	[Header("OR")]
	[SerializeField]
	private bool elsewhereIsMonolith = true;
	[SerializeField]
	private bool destroyThisAfterMove = true;
	[SerializeField]
	private List<Transform> children = new List<Transform>();

	void Start()
	{
		if (childTransforms == null)
		{
			childTransforms = new List<ChildTransform>();
		}
		// Children are gathered before any is reparented, because moving one would shift the
		// indices that GetChild walks.
		if (children.Count == 0)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				children.Add(transform.GetChild(i));
			}
		}

		for (int i = 0; i < children.Count; i++)
		{
			// The count check is repeated on each pass, so with no configured entries and three
			// children, three entries are appended, one per child.
			if (i >= childTransforms.Count)
			{
				childTransforms.Add(new ChildTransform(children[i].localPosition, children[i].localRotation.eulerAngles, children[i].localScale));
			}
			else
			{
				childTransforms[i].originalPosition = children[i].localPosition;
				childTransforms[i].originalRotation = children[i].localRotation.eulerAngles;
				childTransforms[i].originalScale = children[i].localScale;
			}
			
			// A null elsewhereParent with elsewhereIsMonolith off sets the parent to null, which
			// places the child at the scene root.
			if (elsewhereParent  ||  !elsewhereIsMonolith)
			{
				children[i].parent = elsewhereParent;
			}
			else
			{
				children[i].parent = ConnectionlessPopupManager.Instance.gameObject.transform;
			}
			ApplyTransform(children[i], i);
		}
		
		if (destroyThisAfterMove)
		{
			NGUITools.Destroy(gameObject);
		}
	}

	private void ApplyTransform(Transform child, int index)
	{
		// ApplyTransform runs after reparenting, so the local values it sets are relative to the
		// new parent.
		if (child && index < childTransforms.Count)
		{
			child.localPosition = new Vector3(
				preservePosX ? childTransforms[index].originalPosition.x : childTransforms[index].Position.x,
				preservePosY ? childTransforms[index].originalPosition.y : childTransforms[index].Position.y,
				preservePosZ ? childTransforms[index].originalPosition.z : childTransforms[index].Position.z);
			child.localRotation = Quaternion.Euler(new Vector3(
				preserveRotX ? childTransforms[index].originalRotation.x : childTransforms[index].Rotation.x,
				preserveRotY ? childTransforms[index].originalRotation.y : childTransforms[index].Rotation.y,
				preserveRotZ ? childTransforms[index].originalRotation.z : childTransforms[index].Rotation.z));
			child.localScale = new Vector3(
				preserveScaleX ? childTransforms[index].originalScale.x  : childTransforms[index].Scale.x,
				preserveScaleY ? childTransforms[index].originalScale.y  : childTransforms[index].Scale.y,
				preserveScaleZ ? childTransforms[index].originalScale.z  : childTransforms[index].Scale.z);
		}
	}
}
