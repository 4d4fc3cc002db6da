// Part of the small working replacement for NGUI 2.x: colours the target widget while the button is pressed.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
	public Color pressed = Color.grey;

	protected Color mColor = Color.white;
	protected bool mInitDone = false;

	/// <summary>The colour the target has when the button is neither pressed nor disabled.</summary>
	public Color defaultColor { get { Init(); return mColor; } set { Init(); mColor = value; } }

	protected void Init()
	{
		if (mInitDone) return;
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (w != null) mColor = w.color;
	}

	protected void SetColor(Color c)
	{
		Init();
		UIWidget w = tweenTarget != null ? tweenTarget.GetComponent<UIWidget>() : null;
		if (w != null) w.color = c;
	}

	public virtual void OnPress(bool isPressed)
	{
		Init();
		if (enabled) SetColor(isPressed ? pressed : mColor);
	}
}
