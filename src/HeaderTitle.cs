using UnityEngine;

/// <summary>
/// A two-part title ("NICE", "BUTTON") that the inspector draws in place of the field it marks.
/// </summary>
public class HeaderTitle : PropertyAttribute
{
	public readonly string title;
	public readonly string subtitle;

	public HeaderTitle(string title, string subtitle)
	{
		this.title = title;
		this.subtitle = subtitle;
	}
}
