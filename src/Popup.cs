using UnityEngine;

/// <summary>
/// Lets a string field be picked in the inspector from a fixed list of values.
/// </summary>
public class Popup : PropertyAttribute
{
	public readonly string[] list;

	public Popup(params string[] list)
	{
		this.list = list;
	}
}
