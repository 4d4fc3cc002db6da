/*
 * A special-purchase handler that claims any product id containing "_chest" and reports a fixed
 * package id.
 */
using UnityEngine;
using pririto.core;
using pririto.common;
using pririto.storage;

public class ChestHandler : SpecialPurchaseHandler
{
	public ChestHandler()
	{
		
	}
	
	[SerializeField]
	public override string PackageId { get { return "_chest1"; } }
	
	/// <summary>
	/// A null or empty id returns at once. Otherwise the last character must be a digit:
	/// "pack_chest3" parses to 3, and anything else makes int.Parse throw FormatException.
	/// </summary>
	public override void HandlePurchase(string id = "")
	{	
		if(string.IsNullOrEmpty(id))
			return;

		int slot = int.Parse(id[id.Length - 1].ToString());
	}
	
	public override void HandlePurchaseFailed(){}
	
	/// <summary>
	/// A null id throws here.
	/// </summary>
	public override bool CanHandlePurchase(string id)
	{
		if(id.Contains("_chest"))
		{
			return true;
		}

		return false;
	}
}
