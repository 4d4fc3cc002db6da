using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Follows the currency that the game's events move: each event whose name matches a registered
/// pattern adds the amount in its named parameter to that pattern's total, which is logged.
/// </summary>
public class CurrencyTracker
{
	private List<Regex> patterns = new List<Regex>();
	private List<string> amountParameters = new List<string>();
	private Dictionary<string, decimal> totals = new Dictionary<string, decimal>();

	public void AddEvent(Regex eventPattern, string amountParameter)
	{
		patterns.Add(eventPattern);
		amountParameters.Add(amountParameter);
	}

	public void Track(string eventName, Dictionary<string, object> parameters)
	{
		if (parameters == null)
		{
			return;
		}
		for (int i = 0; i < patterns.Count; i++)
		{
			object amount;
			decimal value;
			if (patterns[i].IsMatch(eventName) && parameters.TryGetValue(amountParameters[i], out amount) && amount != null
				&& decimal.TryParse(amount.ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out value))
			{
				string key = patterns[i].ToString();
				decimal total;
				totals.TryGetValue(key, out total);
				totals[key] = total + value;
				Debug.Log("CurrencyTracker: " + eventName + " " + value + " (total " + totals[key] + ")");
			}
		}
	}
}
