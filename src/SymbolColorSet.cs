/*
 * Maps symbol names to tile colors by linear search: names compare case-sensitively, the first
 * matching entry wins, and unknown names get white.
 */
using UnityEngine;

public class SymbolColorSet : MonoBehaviour 
{
	[System.Serializable]
	public class SymbolColorSetDef
	{
		public string symbolName = string.Empty;
		public Color tileColor = Color.white;
	}
	
	public SymbolColorSetDef[] colors;
	
	public Color GetColor(string symbol)
	{
		foreach(SymbolColorSetDef def in colors)
		{
			if(def.symbolName == symbol)
			{
				return def.tileColor;
			}
		}
		
		return Color.white;
	}
}
