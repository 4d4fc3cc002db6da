/// <summary>
/// Where granted goods came from: bought or earned in play (Income), or given by the server (AWARD).
/// </summary>
public enum ReceiptType
{
	Income,
	AWARD
}
