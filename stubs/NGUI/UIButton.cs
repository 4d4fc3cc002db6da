// Part of the small working replacement for NGUI 2.x: a button; isEnabled is its collider's state, which also
// decides whether a touch reaches it (UICamera.Click).
using UnityEngine;

public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;

	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return col != null && col.enabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col == null || col.enabled == value) return;
			col.enabled = value;
			UpdateColor(value, false);
		}
	}

	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		SetColor(shouldBeEnabled ? defaultColor : disabledColor);
	}

	public override void OnPress(bool isPressed)
	{
		if (isEnabled) base.OnPress(isPressed);
	}
}
