using UnityEngine;

/// <summary>
/// Shows a place as an English ordinal ("1st", "2nd", "3rd", "11th", "22nd") on its label.
/// </summary>
public class Ordinal : MonoBehaviour
{
	public UILabel ordinalLabel;

	public void SetOrdinalString(int place)
	{
		string suffix = "th";
		if (place % 100 < 11 || place % 100 > 13)
		{
			switch (place % 10)
			{
			case 1:
				suffix = "st";
				break;
			case 2:
				suffix = "nd";
				break;
			case 3:
				suffix = "rd";
				break;
			}
		}
		ordinalLabel.text = place.ToString() + suffix;
	}
}
