using UnityEngine;

/// <summary>
/// Shows a field in the inspector without letting it be edited: its value is worked out by the code.
/// </summary>
public class ReadOnlyInInspector : PropertyAttribute
{
}
