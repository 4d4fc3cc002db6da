/*
 * Animates a label from start to end one unit at a time. Start shows start, waits delay, then
 * updateLabel steps toward end and reschedules itself every delayBetweenChange seconds until the
 * two are equal.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class CountingLabel : MonoBehaviour {
    public int start, end;
    public float delay;
    public float delayBetweenChange;
    UILabel label;
    private int amount;

	// Use this for initialization
	void Start () {
	    label = gameObject.GetComponent<UILabel>();
        amount = start;
        label.text = amount.ToString();
        Invoke("updateLabel", delay);
	}

    public void updateLabel()
    {
        // Rescheduling stops once amount equals end, so with start equal to end the label shows a
        // single value.
        if (amount < end)
        {
            amount++;
            label.text = amount.ToString();
            Invoke("updateLabel", delayBetweenChange);
        }
        else if (amount > end)
        {
            amount--;
            label.text = amount.ToString();
            Invoke("updateLabel", delayBetweenChange);
        }
        else
            return;
    }
}
