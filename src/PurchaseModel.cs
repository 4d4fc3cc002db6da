/// <summary>
/// A store package, as the store lists it and as a purchase of it goes through the handlers: its
/// product id and kind, its prices, the goods it gives, and what the scratch card, VIP and clubs
/// handlers added to it. PurchaseScale is the package's place in its list, 1 for the smallest.
/// </summary>
public class PurchaseModel
{
	public string Id;
	public Consumable PurchaseType;
	public int PurchaseScale = 1;

	public float SalePrice;
	public float FalsePrice;

	public decimal Credits;
	public int Keys;
	public int Eggs;
	public int Powerups;

	public ScratchCardType TypeOfScratchcard;
	public int ScratchCardAmount;

	public int VipLevel;
	public int VipContribution;
	public bool VipApplied;
	public int VipAddedCredits;
	public int VipAddedKeys;
	public int VipAddedEggs;
	public int VipAddedPowerups;

	public bool ClubsApplied;
	public int ClubsContribution;

	/// <summary>
	/// A package is on sale when it sells below its regular price.
	/// </summary>
	public bool IsSale
	{
		get
		{
			return SalePrice < FalsePrice;
		}
	}

	/// <summary>
	/// Adds goods of a kind named as in the catalogue (credits, keys, eggs, powerups).
	/// </summary>
	public void AddReward(string kind, int amount)
	{
		switch (kind)
		{
			case PackagesManager.CREDITS:
				Credits += amount;
				break;
			case PackagesManager.KEYS:
				Keys += amount;
				break;
			case PackagesManager.EGGS:
				Eggs += amount;
				break;
			case PackagesManager.POWERUPS:
				Powerups += amount;
				break;
		}
	}

	public override string ToString()
	{
		return "PurchaseModel: " + Id + " (" + PurchaseType + ") $" + SalePrice + ", credits=" + Credits + ", keys=" + Keys + ", eggs=" + Eggs + ", powerups=" + Powerups;
	}
}
