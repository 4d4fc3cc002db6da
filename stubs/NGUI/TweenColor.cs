// Part of the small working replacement for NGUI 2.x: tweens the colour of the widget on the object (or below it).
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;

	public Color color
	{
		get { return Widget() != null ? mWidget.color : Color.black; }
		set { if (Widget() != null) mWidget.color = value; }
	}

	UIWidget Widget()
	{
		if (mWidget == null) { mWidget = GetComponent<UIWidget>(); if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>(); }
		return mWidget;
	}

	protected override void OnUpdate(float factor, bool isFinished) { color = Color.Lerp(from, to, factor); }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
