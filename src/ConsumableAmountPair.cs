/*
 * Pairs a Consumable with a decimal amount, plus a scale and a receipt type. A two-argument call
 * binds to the first constructor, leaving ReceiptType at the enum's zero value.
 */
using System;

[Serializable]
public class ConsumableAmountPair : SerializableKeyValuePair<Consumable, decimal>
{
    public ReceiptType ReceiptType;
    public int Scale = 1;

    public ConsumableAmountPair(Consumable key, decimal value)
    {
        Key = key;
        Value = value;
    }

    public ConsumableAmountPair(Consumable key, decimal value, int scale = 1, ReceiptType receiptType = ReceiptType.Income)
    {
        Key = key;
        Value = value;
        Scale = scale;
        this.ReceiptType = receiptType;
    }

}
