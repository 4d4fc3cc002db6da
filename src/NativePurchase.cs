/// <summary>
/// A purchase as the billing service reports it: the product (Sku), the store's transaction id and
/// its raw receipt, or, for a failed one, the error.
/// </summary>
public class NativePurchase
{
	public string Sku;
	public string PurchaseId;
	public string OriginalJson;
	public int ErrorCode;
	public string RawError;

	public NativePurchase()
	{
	}

	public NativePurchase(string error)
	{
		ErrorCode = -1;
		RawError = error;
	}

	public override string ToString()
	{
		return "NativePurchase: sku=" + Sku + ", id=" + PurchaseId + (RawError != null ? ", error=" + RawError : string.Empty);
	}
}
