/*
 * Turns amounts into short strings with a K, M, B or T suffix, either as one formatted string
 * whose suffix is wrapped in NGUI color markup, or as a number and suffix pair.
 */
using System;
using UnityEngine;



public static class MetricSystem {
	
	/// <summary>
	/// The index is the power of a thousand: 0 for no suffix, 1 for K, and so on up to 4 for T.
	/// </summary>
	static string[] affix = { 
		string.Empty,
		"[ccbbaa] K[-]",
		"[bbbbcc] M[-]",
		"[ffcc77] B[-]",
		"[99bbff] T[-]"
	};
	public static string ConvertCurrencyToMetric (decimal number, int maxDecimals = 2, int minDecimals = 0, int minDigits = 2, int condenseAfter = 10) {
		if (number == 0) return "0";	// In that case math operations wasn't really necessary ;).
		string res = "error";
		int decimals = 0;
		int digits = 0;

		// Counts the integer digits and, while every digit seen so far is zero, the trailing
		// zeros, leaving number below 1. For 1,500,000 this gives digits 7, decimals 5 and number
		// 0.15.
		while(number >= 1m) 
		{
			if (number % 10 == 0 && decimals == digits) 
			{ 
				decimals++;
			}
			digits++; 
			number /= 10; 
		}

		// Picks the power of a thousand, lowers it by one if fewer than minDigits would remain,
		// raises it while more than condenseAfter would, and clamps it to the affix range. For
		// 1,500,000: (5+2)/3 = 2, and 7-6 = 1 < 2 lowers it to 1, so the result is 1500 shown as
		// "1,500" with K.
		int le = Math.Min((decimals + maxDecimals) / 3, affix.Length - 1);
		// We don't want low precision - i.e. 134.13 K.
		// Note that in that case we do not change current (meta)power.
		if (digits - le * 3 < minDigits) {	// For correctness we should use "precision", i.e. "numDigitsBefore + maxDecimals" instead of just "digits",
			le--;					// but in that case this correction would be rough and would make this algo stupid.
		}
		for (; digits - le * 3 > condenseAfter; ++le) {}
		le = Math.Max(Math.Min(le, affix.Length - 1), 0);
		digits -= le * 3;
		
		while (digits > 0) { ; digits--; number *= 10; }
		number = Math.Round(number, maxDecimals);
		
		string zeroes = "#,###.";
		for (int i = 0; i < maxDecimals; ++i)
			zeroes += (i < minDecimals ? "0" : "#");
		res = number.ToString(zeroes) + affix[le];
		return res;
	}
	
	static public string[] GetSplitConversion(float number)
	{
		string[] currencyArray = new string[2];
		float divideValue = 10;
		// i ends as the number of integer digits: 45,600 gives i = 5, "45.6" and "K". Up to three
		// digits, the number is returned as is with an empty suffix, and at 10^15 or more both
		// entries stay null.
		for(int i=1; i<16; i++)
		{
			if(number >= divideValue)
			{
				divideValue *= 10;
				continue;
			}
			if(i <= 3)
			{
				currencyArray[0] = number.ToString();
				currencyArray[1] = string.Empty;
			}
			else if(i > 12)
			{
				currencyArray[0] = (number/Mathf.Pow(10,12)).ToString("###.#");
				currencyArray[1] = "T";
			}
			else if(i > 9)
			{
				currencyArray[0] = (number/Mathf.Pow(10,9)).ToString("###.#");
				currencyArray[1] = "B";
			}
			else if(i > 6)
			{
				currencyArray[0] = (number/Mathf.Pow(10,6)).ToString("###.#");
				currencyArray[1] = "M";
			}
			else if(i > 3)
			{
				currencyArray[0] = (number/Mathf.Pow(10,3)).ToString("###.#");
				currencyArray[1] = "K";
			}
			break;
		}
		return currencyArray;
	}
}
