/*
 * Extends an integer table past its end by repeating the last step: with {10, 20, 35}, index 1
 * gives 20 and index 5 gives (35 - 20) * 3 + 35 = 80.
 */
using UnityEngine;

namespace pririto
{
	public class PririToUtils
	{
		public PririToUtils()
		{
		}
		
		public static int ExtendIntegerTable(int[] table, int index)
		{
			if(index < table.Length) return table[index];
			return (table[table.Length-1] - table[table.Length-2])*(index-table.Length+1)+table[table.Length-1];
		}
	}
}
