/// <summary>
/// Queue priorities of the connectionless popups; lower values are shown first.
/// </summary>
public static class ConnectionlessPopupList
{
	public const int GAMEOFTHEWEEK = 125;
}
