using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Debug observer of what the game reports: while activate is set it keeps the latest log
/// messages (where the tracker writes its events) and shows them on screen.
/// </summary>
public class AuditTracker : MonoBehaviour
{
	private const int MAX_LINES = 30;

	public bool activate = false;

	private List<string> lines = new List<string>();
	private Vector2 scroll;

	private void OnEnable()
	{
		Application.RegisterLogCallback(OnLog);
	}

	private void OnDisable()
	{
		Application.RegisterLogCallback(null);
	}

	private void OnLog(string message, string stackTrace, LogType type)
	{
		if (!activate)
		{
			return;
		}
		lines.Add(System.DateTime.Now.ToString("HH:mm:ss") + " " + message);
		if (lines.Count > MAX_LINES)
		{
			lines.RemoveAt(0);
		}
	}

	private void OnGUI()
	{
		if (!activate)
		{
			return;
		}

		GUILayout.BeginArea(new Rect(0f, 0f, Screen.width, Screen.height));
		scroll = GUILayout.BeginScrollView(scroll);
		GUILayout.Box(string.Join("\n", lines.ToArray()));
		GUILayout.EndScrollView();
		if (GUILayout.Button("Close", GUILayout.Height(48)))
		{
			activate = false;
		}
		GUILayout.EndArea();
	}
}
