/*
 * Switches a UILabel between shrinking to a fixed width and its normal scale, based on how many
 * digits its text holds. The check runs once in Start, and again whenever checkLabelDigits is
 * called after the text changes.
 */
using UnityEngine;

public class LimitIntLabelTextSize : MonoBehaviour {
	public UILabel label;
    public Vector2 labelSize = new Vector2(33.1f, 33.10f);
    public int maxWidth = 60;
    public int digitsToShrink = 3;

	// Use this for initialization
	void Start () {
        checkLabelDigits();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void checkLabelDigits()
    {
        // Only the digits are kept, so "1,250 coins" becomes "1250", which has 4 digits and
        // shrinks when digitsToShrink is 3. Text with no digits counts as 0 digits, and more than
        // 19 digits overflows Convert.ToInt64.
        string digitsText = intString(label.text);
        long textscaler = digitsText.Length > 0 ? System.Convert.ToInt64(digitsText) : 0;
        long unitScaler = textscaler;
        int digits = 0;
        // The digits are counted from the parsed value, so leading zeros are dropped: "007" counts
        // as 1 digit.
        while (unitScaler > 0)
        {
            unitScaler /= 10;
            digits++;
        }
        if ((digits > digitsToShrink))
        {
            label.lineWidth = maxWidth;
            label.shrinkToFit = true;
        }
        else
        {
            label.shrinkToFit = false;
            label.lineWidth = 0;
            // Restoring labelSize undoes any scale that an earlier shrink left on the label.
            label.gameObject.transform.localScale = new Vector3(labelSize.x, labelSize.y, 1f); //So it's resetted
        }
    }

    private string intString(string text)
    {
        string intString = "";
        for (int i = 0; i < text.Length; i++)
        {
            if (char.IsDigit(text[i]))
            {
                intString += text[i];
            }
        }
        return intString;
    }
}
