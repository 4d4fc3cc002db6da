using UnityEngine;

/// <summary>
/// Debug panel on the game's backend, shown while activate is set: the server it talks to, the
/// player's ids and standing, and a button that sends the player's data to the server now.
/// </summary>
public class DebugBackend : MonoBehaviour
{
	public bool activate = false;

	private void OnGUI()
	{
		if (!activate)
		{
			return;
		}

		GUILayout.BeginArea(new Rect(0f, 0f, Screen.width, Screen.height));
		GUILayout.Box("Server: " + App.Config.GetServerURL() + (App.ApiRequester.Reachable() ? " (reachable)" : " (unreachable)")
		              + "\nPlayer: " + App.Player.id + "  support: " + App.Player.support + "  link code: " + App.Player.linkCode
		              + "\nLevel " + App.Player.level + ", credits " + App.Player.credits.ToString(Game.intFormat)
		              + ", purchased $" + App.Player.TotalPurchase + ", VIP points " + App.Player.VipPonts);
		if (GUILayout.Button("Send data to server", GUILayout.Height(48)))
		{
			ServerHandler.Instance.RequestDataFlush(true);
		}
		if (GUILayout.Button("Close", GUILayout.Height(48)))
		{
			activate = false;
		}
		GUILayout.EndArea();
	}
}
