// Part of the small working replacement for NGUI 2.x (its example script): reveals the label's text a few characters
// at a time on the frame loop, then removes itself.
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 40;

	UILabel mLabel;
	string mText;
	float mShown = 0f;

	void Update()
	{
		if (mLabel == null)
		{
			mLabel = GetComponent<UILabel>();
			mText = mLabel.text;
			mLabel.text = "";
		}
		mShown += Mathf.Max(1, charsPerSecond) * Time.deltaTime;
		int count = Mathf.Min(mText.Length, Mathf.FloorToInt(mShown));
		mLabel.text = mText.Substring(0, count);
		if (count >= mText.Length) Destroy(this);
	}
}
