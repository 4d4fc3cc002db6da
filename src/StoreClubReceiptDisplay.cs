/*
 * Club-points receipt that ticks its label up to the points gained after a delay, hands itself to
 * StoreWindowManager, and hides when Collect is clicked.
 */
using UnityEngine;

public class StoreClubReceiptDisplay : MonoBehaviour 
{
    [SerializeField] private TickUpLabel clubPointsAmount;
    [SerializeField] private UIButton collectButton;
    [SerializeField] private float countUpDelay = 1f;

    private void Awake()
    {
        UIEventListener.Get(collectButton.gameObject).onClick += onCollectButtonClicked;
    }

    private void onCollectButtonClicked(GameObject sender)
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    public void ShowPointsGained(int clubPoints)
    {
        // Ticks up from 0 with thousands separators, so 1234 shows as 1,234.
        this.clubPointsAmount.TickTo(clubPoints, 0, "#,##0", this.countUpDelay, TickUpLabel.TickOptions.TickUpOnly);
        StoreWindowManager.Instance.Add(this.gameObject);
    }
}
