/*
 * Fills one paytable row: it sets the symbol sprite, then lists the match counts that pay and
 * their prizes from the machine's payout data, highest count first. Init does its work only once,
 * whether it is called by PaytableFactory or by OnEnable with the symbolName field.
 */
using System;
using UnityEngine;

public class PaytableSpriteCluster : MonoBehaviour
{
	public ReelSymbol reelSymbol;
	public string symbolName = string.Empty;
	public UILabel count;
	public UILabel prize;

	//some PaytableSpriteClusters have more than one symbol, with only one label.  This handles that instance
	public bool findChildSymbolSprites;

	//used to only run this once
	private bool initialized = false;

	public void Init(string symbolName)
	{
		// An empty name returns before the once-only flag is set, so a later call can still
		// initialize the row.
		if (symbolName == string.Empty)
		{
			return;
		}

		// The name highest is replaced by the last line symbol; only the parameter changes, not
		// the symbolName field.
		if (symbolName.ToLower() == "highest")
		{
			symbolName =  SlotsEngine.Instance.machine.lineSymbols[SlotsEngine.Instance.machine.lineSymbols.Count-1];
		}
		
		if (initialized == true)
		{
			return;
		}
		
		initialized = true;
		
		if (findChildSymbolSprites)
		{
			ReelSymbol[] reelSymbols = GetComponentsInChildren<ReelSymbol>();
			foreach (ReelSymbol rs in reelSymbols)
			{
				rs.SetSprite(symbolName);
			}
		}
		else
		{
			reelSymbol.SetSprite(symbolName);
		}
		
		if (!SlotsEngine.Instance.machine.payoutData.ContainsKey(symbolName))
		{
			return;
		}
		
		int[] prizes = SlotsEngine.Instance.machine.payoutData[symbolName];
		string s = string.Empty;
		string cs = string.Empty;
		string separator = string.Empty;
		
		for (int i = prizes.Length-1; i >= 0; i--)
		{
			if (prizes[i] > 0)
			{
				// Index i pays for i+2 matching symbols. For example, prizes {0, 5, 20, 100} give
				// counts 5, 4, 3 and prizes 100, 20, 5 on separate lines, and the zero at index 0
				// is left out.
				s += separator + (i+2);
				cs += separator + prizes[i];				
				separator = "\n";
			}
		}
		
		count.text = s;
		prize.text = cs;

		NGUITools.SetLayer(gameObject, gameObject.layer); //someone set the sprite to layer 20 on accident, keep this
	}

	private void OnEnable()
	{
		Init(symbolName);
	}
}
