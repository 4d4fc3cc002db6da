/*
 * Sets the label to the current happy hour's localized name on Start and refreshes it every 120
 * frames.
 */
using UnityEngine;

public class HappyHourTextSetter : MonoBehaviour
{
	public UILabel happyHourLabel;
	private int currentFrame;
	private int frameSkipper = 120;
		
	void Start ()
	{
		happyHourLabel.text = Localization.Localize(SpecialsManager.GetCurrentHappyHour()["id"].ToString(), string.Empty);
	}

	void Update()
	{
		currentFrame++;

		if (currentFrame % frameSkipper == 0)
		{
			happyHourLabel.text = Localization.Localize(SpecialsManager.GetCurrentHappyHour()["id"].ToString(), string.Empty);
			// Resetting to 0 keeps the counter small; the next refresh comes after another 120
			// frames.
			currentFrame = 0;
		}
	}
}
