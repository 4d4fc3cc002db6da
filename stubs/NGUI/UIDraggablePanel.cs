// Part of the small working replacement for NGUI 2.x: a panel whose contents are scrolled by moving the panel's
// object while its clip range moves the other way. There is no dragging; code scrolls it (SpringPanel, ResetPosition).
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 scale = Vector3.one;
	public float momentumAmount = 35f;
	public Vector3 currentMomentum = Vector3.zero;

	UIPanel mPanel;
	bool mHasStart = false;
	Vector3 mStartPos;
	Vector4 mStartClip;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	void Start() { Remember(); }

	void Remember()
	{
		if (mHasStart) return;
		mHasStart = true;
		mStartPos = transform.localPosition;
		mStartClip = panel.clipRange;
	}

	/// <summary>Scrolls back to where the panel stood when it started.</summary>
	public void ResetPosition()
	{
		Remember();
		currentMomentum = Vector3.zero;
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
		transform.localPosition = mStartPos;
		panel.clipRange = mStartClip;
	}

	/// <summary>Moves the contents by a local offset, keeping the clipped area where it was on screen.</summary>
	public void MoveRelative(Vector3 relative)
	{
		Remember();
		transform.localPosition += relative;
		Vector4 cr = panel.clipRange;
		cr.x -= relative.x;
		cr.y -= relative.y;
		panel.clipRange = cr;
	}
}
