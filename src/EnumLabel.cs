using UnityEngine;

/// <summary>
/// The name the inspector shows for an enum member or a field instead of its own.
/// </summary>
public class EnumLabel : PropertyAttribute
{
	public readonly string label;

	public EnumLabel(string label)
	{
		this.label = label;
	}
}
