/*
 * Runs a card gamble round on SlotsLiteGame.DubZilch.last_awarded_amount. OnEnable takes that
 * amount out of the player's credits, deals a row of five random cards and shows the amount with
 * its ×2 and ×4 values. Each choose* pick calls draw, blocks input and adds the drawn card to the
 * row. When a card's flip calls removeCardFirst, the oldest card is dropped, and shortly after
 * rearrangeAndCheck lays out the row and resolves the pick. The round is lost when the amount is
 * zero or less, or paid out after five picks; the card list and isReadyForInput are shared with
 * DoubleUpCard.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DoubleUpManager : MonoBehaviour
{
    /// <summary>
    /// Base NGUI depths for a card's background and suit sprites. rearrangeCardsDepthPosition adds
    /// 2 per card, so card k gets background 2+2k and suits 3+2k: above its own background and
    /// below the next card.
    /// </summary>
    private const int MIN_DEPTH_BG = 2;

    private const int MIN_DEPTH_SUIT = 3;

    /// <summary>
    /// Z step between neighbouring cards; each card sits 0.1 further toward negative z than the one
    /// before it.
    /// </summary>
    private const float DEPTH_DECREMENT = 0.1f;

    /// <summary>
    /// Picks allowed per round; once betTimes reaches this with a positive amount,
    /// rearrangeAndCheck pays out.
    /// </summary>
    private const int BET_MAX_TIMES = 5;

    private const float DELAY_CARD = 0f;

    /// <summary>
    /// Total horizontal span of the row, shared out among the gaps between cards.
    /// </summary>
    public float MAX_LENGTH = 200f;

    public float cardsScale = 1f;

    public Transform spawnPoint;

    public GameObject cardParent;

    public GameObject cardPrefab;

    public UILabel winningLabel;

    public UILabel twoTimesWinningLabel;

    public UILabel fourTimesWinningLabel;

    public GameObject showLost;

    public GameObject showWin;

    public GameObject winGlow;

    public AudioClip cardDrawnSound;

    /// <summary>
    /// Kept equal to cards.Count by addCard, clearCards and removeCardFirst, and used as the loop
    /// bound in rearrangeCardsDepthPosition.
    /// </summary>
    private int numOfCards;

    private List<DoubleUpCard> cards;

    /// <summary>
    /// Picks made this round; reset to 0 in OnEnable and capped by the choose* guards.
    /// </summary>
    private int betTimes;

    private CountUpLabel countUp;

    private UISprite winGlowSprite;

    private TweenAlpha winGlowTween;

    /// <summary>
    /// Gate for the choose* methods: cleared when a pick is accepted and set again by
    /// DoubleUpCard.ToggleCardTypes when a flip finishes, and during the initial deal.
    /// </summary>
    public bool isReadyForInput
    {
        get;
        set;
    }

    private void Start()
    {
    }

    /// <summary>
    /// Sets up a new round each time the panel is shown. The amount removed from credits here comes
    /// back only through takeWinnings or the win branch of rearrangeAndCheck. Auto spin and the
    /// double-up button are turned off while the gamble is open.
    /// </summary>
    private void OnEnable()
    {
        this.isReadyForInput = true;
        FullScreenManager.Instance.ToggleFullScreen(false);
        this.countUp = this.winningLabel.GetComponent<CountUpLabel>();
        this.countUp.mStartValue = SlotsLiteGame.DubZilch.last_awarded_amount;
        if (ButtonAutoSpin.Instance)
        {
            ButtonAutoSpin.Instance.CancelAutoSpin();
        }
        // The list is created on first enable and reused afterwards; clearCards empties it before
        // the new deal.
        if (this.cards == null)
        {
            this.cards = new List<DoubleUpCard>();
        }
        MonoSingleton<GameControlUI>.Instance.ToggleDoubleUpButton(false);
        PlayerScore.Instance.RemoveCredits(SlotsLiteGame.DubZilch.last_awarded_amount);
        this.winGlowSprite = this.winGlow.GetComponent<UISprite>();
        this.winGlowTween = this.winGlow.GetComponent<TweenAlpha>();
        this.winGlow.SetActive(false);
        this.setWinnings();
        this.clearCards();
        this.randomCardsOut(5);
        this.betTimes = 0;
        this.showLost.SetActive(false);
        this.showWin.SetActive(false);
    }

    /// <summary>
    /// StopAllCoroutines does not cancel pending Invoke calls such as deactivateThis.
    /// </summary>
    private void OnDisable()
    {
        FullScreenManager.Instance.ToggleFullScreen(false);
        base.StopAllCoroutines();
    }

    /// <summary>
    /// Editor-only shortcuts: J redeals five random cards, and K adds the current drawn card with
    /// sound without making a pick.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown("j") && Application.isEditor)
        {
            this.clearCards();
            this.randomCardsOut(5);
        }
        if (Input.GetKeyDown("k") && Application.isEditor)
        {
            this.addCard(SlotsLiteGame.DubZilch.cardDrawn, false, true);
        }
    }

    /// <summary>
    /// Empties the list and count at once. Unity destroys the child objects at the end of the
    /// frame, so they stay under cardParent until then.
    /// </summary>
    private void clearCards()
    {
        this.cards.Clear();
        this.numOfCards = 0;
        foreach (Transform transform in this.cardParent.transform)
        {
            UnityEngine.Object.Destroy(transform.gameObject);
        }
    }

    /// <summary>
    /// Each suit index is passed with convert = true, so changeCardSuit turns it into a bit flag
    /// (index 2 becomes 4). ToggleCardTypes shows these cards tilted with no flip, and the layout
    /// is computed once after all of them are added.
    /// </summary>
    private void randomCardsOut(int count)
    {
        for (int i = 0; i < count; i++)
        {
            int suit = RandomSet.singleInRange(0, 3);
            DoubleUpCard doubleUpCard = this.addCard(suit, true, false);
            doubleUpCard.ToggleCardTypes();
        }
        this.rearrangeCardsDepthPosition();
    }

    /// <summary>
    /// Creates a card under cardParent at the spawn point, links it back to this manager and
    /// appends it to the end of the row. Drawn cards pass SlotsLiteGame.DubZilch.cardDrawn with
    /// convert false, so that value is used as the flag unchanged. The card is not placed in the
    /// row until rearrangeCardsDepthPosition runs.
    /// </summary>
    private DoubleUpCard addCard(int suit, bool convert = true, bool playSound = true)
    {
        DoubleUpCard component = NGUITools.AddChild(this.cardParent, this.cardPrefab).GetComponent<DoubleUpCard>();
        component.changeCardSuit(suit, convert);
        component.doubleUpManager = this;
        component.transform.position = this.spawnPoint.transform.position;
        this.cards.Add(component);
        this.numOfCards++;
        if (playSound)
        {
            SoundManager.PlaySFX(this.cardDrawnSound);
        }
        return component;
    }

    /// <summary>
    /// Lays the cards out left to right, centred on x = 0. With 5 cards and MAX_LENGTH 200, spacing
    /// is 200 / 4 = 50 and the first x is −(4 × 50) / 2 = −100, giving −100, −50, 0, 50, 100.
    /// </summary>
    private void rearrangeCardsDepthPosition()
    {
        float cardSpacing = this.MAX_LENGTH / (float)(this.numOfCards - 1);
        Vector3 position = new Vector3(0f, 0f, 0f);
        position.x -= (float)(this.numOfCards - 1) * cardSpacing / 2f;
        int depthOffset = 0;
        // Depths are reset to their base values first, so the per-card offset below is added to a
        // known value and does not build up over repeated layouts.
        for (int i = 0; i < this.numOfCards; i++)
        {
            for (int j = 0; j < this.cards[i].suits.Length; j++)
            {
                this.cards[i].suits[j].depth = MIN_DEPTH_SUIT;
            }
            this.cards[i].cardBG.depth = MIN_DEPTH_BG;
        }
        for (int k = 0; k < this.numOfCards; k++)
        {
            position.y = 0f;
            this.cards[k].gameObject.transform.localPosition = position;
            position.x += cardSpacing;
            position.z -= DEPTH_DECREMENT;
            this.cards[k].gameObject.transform.localScale = new Vector3(this.cardsScale, this.cardsScale, 1f);
            for (int l = 0; l < this.cards[k].suits.Length; l++)
            {
                // The offset grows by 2 per card, so later cards draw over earlier ones; card 2
                // gets background 6 and suits 7.
                this.cards[k].suits[l].depth += depthOffset;
            }
            this.cards[k].cardBG.depth += depthOffset;
            depthOffset += 2;
        }
    }

    /// <summary>
    /// Ends the round keeping the current amount. Credits are added only while showWin is inactive,
    /// because the win branch in rearrangeAndCheck has already added them when it shows showWin.
    /// </summary>
    private void takeWinnings()
    {
        if (!this.showWin.activeSelf)
        {
            PlayerScore.Instance.AddCredits(SlotsLiteGame.DubZilch.last_awarded_amount, 0.2f, false, true);
        }
        base.gameObject.SetActive(false);
        MonoSingleton<GameControlUI>.Instance.UpdateLastWin(SlotsLiteGame.DubZilch.last_awarded_amount);
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
    }

    /// <summary>
    /// Every choose* method is the same apart from the value passed to draw. A pick is accepted
    /// only when input is ready, fewer than five picks have been made and the amount is still
    /// positive. Clearing isReadyForInput at once blocks a second pick until the flip completes.
    /// </summary>
    private void chooseBlack()
    {
        if (this.isReadyForInput && this.betTimes < BET_MAX_TIMES && SlotsLiteGame.DubZilch.last_awarded_amount > 0m)
        {
            this.isReadyForInput = false;
            SlotsLiteGame.DubZilch.draw(SlotsLiteGame.DubZilch.BLACK);
            this.betTimes++;
            // Invoke with zero delay runs getNewCardAndCheck later, not inside this call, so
            // cardDrawn is read after draw has run.
            base.Invoke("getNewCardAndCheck", 0f);
        }
    }

    private void chooseRed()
    {
        if (this.isReadyForInput && this.betTimes < BET_MAX_TIMES && SlotsLiteGame.DubZilch.last_awarded_amount > 0m)
        {
            this.isReadyForInput = false;
            SlotsLiteGame.DubZilch.draw(SlotsLiteGame.DubZilch.RED);
            this.betTimes++;
            base.Invoke("getNewCardAndCheck", 0f);
        }
    }

    private void chooseSpade()
    {
        if (this.isReadyForInput && this.betTimes < BET_MAX_TIMES && SlotsLiteGame.DubZilch.last_awarded_amount > 0m)
        {
            this.isReadyForInput = false;
            SlotsLiteGame.DubZilch.draw(SlotsLiteGame.DubZilch.SPADE);
            this.betTimes++;
            base.Invoke("getNewCardAndCheck", 0f);
        }
    }

    private void chooseHeart()
    {
        if (this.isReadyForInput && this.betTimes < BET_MAX_TIMES && SlotsLiteGame.DubZilch.last_awarded_amount > 0m)
        {
            this.isReadyForInput = false;
            SlotsLiteGame.DubZilch.draw(SlotsLiteGame.DubZilch.HEART);
            this.betTimes++;
            base.Invoke("getNewCardAndCheck", 0f);
        }
    }

    private void chooseClub()
    {
        if (this.isReadyForInput && this.betTimes < BET_MAX_TIMES && SlotsLiteGame.DubZilch.last_awarded_amount > 0m)
        {
            this.isReadyForInput = false;
            SlotsLiteGame.DubZilch.draw(SlotsLiteGame.DubZilch.CLUB);
            this.betTimes++;
            base.Invoke("getNewCardAndCheck", 0f);
        }
    }

    private void chooseDiamond()
    {
        if (this.isReadyForInput && this.betTimes < BET_MAX_TIMES && SlotsLiteGame.DubZilch.last_awarded_amount > 0m)
        {
            this.isReadyForInput = false;
            SlotsLiteGame.DubZilch.draw(SlotsLiteGame.DubZilch.DIAMOND);
            this.betTimes++;
            base.Invoke("getNewCardAndCheck", 0f);
        }
    }

    private void getNewCardAndCheck()
    {
        this.addCard(SlotsLiteGame.DubZilch.cardDrawn, false, true);
    }

    /// <summary>
    /// Called by DoubleUpCard as its flip begins. It drops the oldest, leftmost card so the row
    /// keeps its length after a drawn card was added, then schedules the layout and result check
    /// 0.01 s later. The check is scheduled even when the list is empty.
    /// </summary>
    public void removeCardFirst()
    {
        if (this.cards.Count > 0)
        {
            UnityEngine.Object.Destroy(this.cards[0].gameObject);
            this.cards.RemoveAt(0);
            this.numOfCards--;
        }
        base.Invoke("rearrangeAndCheck", 0.01f);
    }

    /// <summary>
    /// Resolves the pick after the layout refresh, and the order of tests matters. An amount of
    /// zero or less loses, even on the fifth pick. Otherwise, five picks wins and pays the amount
    /// into credits. Any other case flashes a white glow and waits for the next pick. Both ending
    /// branches hide the panel after 4 s.
    /// </summary>
    private void rearrangeAndCheck()
    {
        this.rearrangeCardsDepthPosition();
        this.setWinnings();
        if (SlotsLiteGame.DubZilch.last_awarded_amount <= 0m)
        {
            this.winGlow.SetActive(true);
            this.winGlowSprite.color = Color.red;
            this.winGlowTween.enabled = true;
            this.winGlowTween.Reset();
            this.winGlowTween.Play(true);
            this.showLost.SetActive(true);
            base.Invoke("deactivateThis", 4f);
        }
        else if (this.betTimes >= BET_MAX_TIMES)
        {
            this.showWin.SetActive(true);
            base.Invoke("deactivateThis", 4f);
            PlayerScore.Instance.AddCredits(SlotsLiteGame.DubZilch.last_awarded_amount, 4.2f, false, true);
            MonoSingleton<GameControlUI>.Instance.UpdateLastWin(SlotsLiteGame.DubZilch.last_awarded_amount);
            NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
        }
        else
        {
            this.winGlow.SetActive(true);
            this.winGlowSprite.color = Color.white;
            this.winGlowTween.enabled = true;
            this.winGlowTween.Reset();
            this.winGlowTween.Play(true);
        }
    }

    /// <summary>
    /// Shows the current amount and its doubled and quadrupled values: 150 shows 300 and 600. The
    /// count-up label is updated only while it is active in the hierarchy.
    /// </summary>
    private void setWinnings()
    {
        if (this.countUp.gameObject.activeInHierarchy)
        {
            this.countUp.SetText(SlotsLiteGame.DubZilch.last_awarded_amount);
        }
        this.twoTimesWinningLabel.text = (SlotsLiteGame.DubZilch.last_awarded_amount * 2m).ToString(SlotsLiteGame.numberFormat);
        this.fourTimesWinningLabel.text = (SlotsLiteGame.DubZilch.last_awarded_amount * 4m).ToString(SlotsLiteGame.numberFormat);
    }

    private void deactivateThis()
    {
        base.gameObject.SetActive(false);
    }
}
