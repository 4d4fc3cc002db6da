// Part of the small working replacement for NGUI 2.x: the base of every widget. It keeps its state (colour, alpha,
// depth, pivot and the project's gradient colour); nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	// The project's gradient: when BeGradient is Yes the widget runs from color01 to color.
	public enum E_Check { No, Yes }
	public enum E_Direction { Horizontal, Vertical }

	public E_Check BeGradient = E_Check.No;
	public Color color01 = Color.white;

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mDepth = 0;
	protected UIPanel mPanel;
	protected bool mChanged = true;

	public Color color { get { return mColor; } set { if (mColor != value) { mColor = value; mChanged = true; } } }

	public float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; color = c; } }

	public int depth { get { return mDepth; } set { if (mDepth != value) { mDepth = value; mChanged = true; } } }

	/// <summary>The panel the widget belongs to; as in NGUI, one is made on the root when there is none.</summary>
	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = UIPanel.Find(transform);
			return mPanel;
		}
		set { mPanel = value; }
	}

	/// <summary>Size in local units before the transform's scale; sprites and textures are sized by their scale.</summary>
	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	/// <summary>Where the pivot sits in the widget's rectangle: 0..1 from the left and from the bottom.</summary>
	public Vector2 pivotAnchor
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	public bool hasChanged { get { return mChanged; } set { mChanged = value; } }

	public virtual void MarkAsChanged() { mChanged = true; }

	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
	}
}
