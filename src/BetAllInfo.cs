/*
 * Shows a lock icon and dims the button label to 30% alpha while locked, and writes the required
 * level into the level label.
 */
using UnityEngine;

public class BetAllInfo : MonoBehaviour
{
	public UILabel buttonLabel;
	public UILabel levelLabel;
	public GameObject levelLock;

	public bool isLocked;
	public int level = 5;

	public void Refresh()
	{
		SetLock(isLocked);
	}

	public void SetLock(bool trueFalse)
	{
		levelLock.SetActive(trueFalse);
		buttonLabel.alpha = (trueFalse == true) ? 0.3F : 1.0F;
		levelLabel.text = level.ToString();
	}
}
