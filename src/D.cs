using UnityEngine;

/// <summary>
/// The client's own diagnostics: errors that are the game's fault rather than the player's.
/// </summary>
public static class D
{
	public static void LogClientError(string message)
	{
		Debug.LogError("CLIENT ERROR: " + message);
	}
}
