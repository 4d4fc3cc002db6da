/*
 * Moves a credits icon sideways according to how many digits the bonus amount beside it has. The
 * bool flags choose which value of the parent PostLoadCollectBonus to read. Start positions the
 * icon once, and SetLabelPos can be called again whenever the amount changes.
 */
using UnityEngine;

public class DynamicCreditsIcon : MonoBehaviour 
{
    /// <summary>
    /// X positions for amounts below 100, below 1,000, below 10,000, below 100,000, and anything
    /// larger.
    /// </summary>
    private float[] xPosTier = new float[] { 135, 120, 95, 80, 70 };
    private float offsetTotalPos = 165;
    private float xPos;
    public bool LoginBonus;
    public bool VipBonus;
    public bool MoreGamesBonus;
    public bool TapBonus;
    public bool Total;

    void Start()
    {
        SetLabelPos();
    }

    public void ToggleCreditsIcon(bool isHide)
    {
        NGUITools.SetActive(gameObject, isHide);
    }

    public void SetLabelPos()
    {
        // The flags are checked in order and each one overwrites price, so when several are set
        // the last one wins, with Total beating all others. With no flag set, price stays 0 and
        // the first tier is used.
        int price = 0;
        if (LoginBonus)
        {
            price = GetComponentInParent<PostLoadCollectBonus>().CurrentBonus;
        }
        if (VipBonus)
        {
            price = GetComponentInParent<PostLoadCollectBonus>().VipBonus;
        }
        if (MoreGamesBonus)
        {
            price = GetComponentInParent<PostLoadCollectBonus>().MoreGamesBonus;
        }
        if (TapBonus)
        {
            price = GetComponentInParent<PostLoadCollectBonus>().TapWinnings;
        }
        if (Total)
        {
            price = GetComponentInParent<PostLoadCollectBonus>().CalculateTotal();
        }
        if (price < 100)
        {
            xPos = xPosTier[0];
        }
        else if (price >= 100 && price < 1000)
        {
            xPos = xPosTier[1];
        }
        else if (price >= 1000 && price < 10000)
        {
            xPos = xPosTier[2];
        }
        else if (price >= 10000 && price < 100000)
        {
            xPos = xPosTier[3];
        }
        else
        {
            xPos = xPosTier[4];
        }

        // For the total, the tier is moved left by offsetTotalPos. An amount of 2,500 gives 95 -
        // 165 = -70.
        if (Total)
        {
            gameObject.transform.localPosition = new Vector3(xPos - offsetTotalPos, gameObject.transform.localPosition.y,
                gameObject.transform.localPosition.z);
        }
        else
        {
            gameObject.transform.localPosition = new Vector3(xPos, gameObject.transform.localPosition.y,
                gameObject.transform.localPosition.z);
        }
        
    }
}
