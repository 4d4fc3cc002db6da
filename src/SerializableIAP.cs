/*
 * Concrete, serializable pairing of a string key with a SpecialPurchaseHandler.
 */
using System;

[Serializable]
public class SerializableIAP : SerializableKeyValuePair<string, SpecialPurchaseHandler>
{
}
