/*
 * One card in the double-up row. changeCardSuit picks the suit sprites it shows. PlayFlipAnimation
 * waits 0.5 s and then one more frame. It then asks the owning DoubleUpManager to drop its oldest
 * card and plays the flip animation. When the clip ends, ToggleCardTypes swaps to the tilted view
 * and lets the manager accept input again.
 */
using System.Collections;
using UnityEngine;

public class DoubleUpCard : MonoBehaviour
{
    [HideInInspector]
    public int cardSuit;
    public GameObject perspectiveCard;
    public GameObject tiltedCard;
    public Animation anim;
    public LagPosition lagPos;
    public UISprite cardFront;
    [HideInInspector]
    public DoubleUpManager doubleUpManager;
    public UISprite[] suits;
    public UISprite cardBG;

    public void PlayFlipAnimation()
    {
        // CancelInvoke clears every pending Invoke on this card, including a waiting
        // ToggleCardTypes, so a repeated call restarts the 0.5 s delay.
        base.CancelInvoke();
        base.Invoke("yieldPlayFlipAnimation", 0.5f);
    }

    private void yieldPlayFlipAnimation()
    {
        this.lagPos.enabled = true;
        base.StopCoroutine(this.WaitTillEndOfFrame());
        // Unity cannot start a coroutine on an inactive object, so the flip is skipped if the card
        // was hidden during the delay.
        if (base.gameObject.activeInHierarchy)
        {
            base.StartCoroutine(this.WaitTillEndOfFrame());
        }
    }

    private IEnumerator WaitTillEndOfFrame()
    {
        yield return null;
        // Runs one frame after the coroutine starts. The row is trimmed before the animation
        // plays, and ToggleCardTypes is scheduled for when the clip's length has passed.
        this.doubleUpManager.removeCardFirst();
        this.anim.Play();
        base.Invoke("ToggleCardTypes", this.anim.clip.length);
        yield break;
    }

    public void ToggleCardTypes()
    {
        this.doubleUpManager.isReadyForInput = true;
        NGUITools.SetActive(this.perspectiveCard, false);
        NGUITools.SetActive(this.tiltedCard, true);
    }

    /// <summary>
    /// With convert, suit is an index turned into a bit flag (0 gives 1, 3 gives 8); without it the
    /// value is stored as given. A value matching none of SPADE, HEART, CLUB or DIAMOND leaves the
    /// sprites as they were.
    /// </summary>
    public void changeCardSuit(int suit, bool convert = true)
    {
        if (convert)
        {
            this.cardSuit = 1 << suit;
        }
        else
        {
            this.cardSuit = suit;
        }
        for (int i = 0; i < this.suits.Length; i++)
        {
            if (this.cardSuit == SlotsLiteGame.DubZilch.SPADE)
            {
                this.suits[i].spriteName = "doubleUp_card_spade";
            }
            else if (this.cardSuit == SlotsLiteGame.DubZilch.HEART)
            {
                this.suits[i].spriteName = "doubleUp_card_heart";
            }
            else if (this.cardSuit == SlotsLiteGame.DubZilch.CLUB)
            {
                this.suits[i].spriteName = "doubleUp_card_club";
            }
            else if (this.cardSuit == SlotsLiteGame.DubZilch.DIAMOND)
            {
                this.suits[i].spriteName = "doubleUp_card_diamond";
            }
        }
        if (this.cardSuit == SlotsLiteGame.DubZilch.SPADE)
        {
            this.cardFront.spriteName = "cardSpade_persp";
        }
        else if (this.cardSuit == SlotsLiteGame.DubZilch.HEART)
        {
            this.cardFront.spriteName = "cardHeart_persp";
        }
        else if (this.cardSuit == SlotsLiteGame.DubZilch.CLUB)
        {
            this.cardFront.spriteName = "cardClub_persp";
        }
        else if (this.cardSuit == SlotsLiteGame.DubZilch.DIAMOND)
        {
            this.cardFront.spriteName = "cardDiamond_persp";
        }
    }
}
