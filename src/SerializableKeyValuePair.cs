using System;

/// <summary>
/// A key and a value that the inspector can edit, which a dictionary's KeyValuePair is not.
/// </summary>
[Serializable]
public class SerializableKeyValuePair<K, V>
{
	public K Key;
	public V Value;
}
