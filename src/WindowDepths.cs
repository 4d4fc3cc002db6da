/// <summary>
/// Window queue priorities; lower values are shown first.
/// </summary>
public static class WindowDepths
{
	public const int DEPTH_128 = 128;
}
