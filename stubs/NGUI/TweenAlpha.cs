// Part of the small working replacement for NGUI 2.x: tweens the alpha of the panel on the object, or else of its
// widget (on it or below it).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIPanel mPanel;
	UIWidget mWidget;

	public float alpha
	{
		get
		{
			Find();
			if (mPanel != null) return mPanel.alpha;
			return mWidget != null ? mWidget.alpha : 0f;
		}
		set
		{
			Find();
			if (mPanel != null) mPanel.alpha = value;
			else if (mWidget != null) mWidget.alpha = value;
		}
	}

	void Find()
	{
		if (mPanel != null || mWidget != null) return;
		mPanel = GetComponent<UIPanel>();
		if (mPanel == null) { mWidget = GetComponent<UIWidget>(); if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>(); }
	}

	protected override void OnUpdate(float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
