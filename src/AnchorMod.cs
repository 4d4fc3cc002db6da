using UnityEngine;

/// <summary>
/// Base for components that point this object's UIAnchor somewhere the inspector can't (a widget
/// found at run time): OnAwake sets the anchor up on Awake, OnAnchor follows once the anchor has
/// placed the object, from Start on.
/// </summary>
[RequireComponent(typeof(UIAnchor))]
public class AnchorMod : MonoBehaviour
{
	private UIAnchor anchor;

	protected UIAnchor Anchor
	{
		get
		{
			if (anchor == null)
			{
				anchor = GetComponent<UIAnchor>();
			}
			return anchor;
		}
	}

	private void Awake()
	{
		OnAwake();
	}

	private void Start()
	{
		OnAnchor();
	}

	protected virtual void OnAwake()
	{
	}

	protected virtual void OnAnchor()
	{
	}
}
