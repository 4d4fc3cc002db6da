/*
 * A player counts as a whale once total purchases exceed 90; exactly 90 does not.
 */
using UnityEngine;

public class VipRecognitionManager
{


	public static bool PlayerIsWhale
	{
		get
		{
			return App.Player.TotalPurchase > 90;
		}
	}
}
