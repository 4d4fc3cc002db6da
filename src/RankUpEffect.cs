/*
 * Rank-up popup: enabling plays a scale-in tween, except in tournament mode, where the popup hides
 * at once. SetAndUpdateLabel stores and shows the experience gained. CountDown tracks the event,
 * raises rankUpEffectComplete and tweens the label to zero, emitting stars as it goes. ClosePopup
 * then waits for the stars to finish before scaling the popup out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankUpEffect : MonoBehaviour
{
    public TweenScale tweenScale;
    public Collider buttonCollider;

    public ParticleSystem starSystem;

    public UILabel expLabel;

    public decimal expAmount;

    public float duration = 2;

    public bool ignoreTimeScale;

    public iTween.EaseType easeType = iTween.EaseType.easeOutExpo;

    private decimal previousExp;
    
    public delegate void RankUpEffectDelegate();
    /// <summary>
    /// Raised from CountDown right after the countdown tween starts, not when it ends.
    /// </summary>
    public static event RankUpEffectDelegate rankUpEffectComplete;
    
    void OnEnable()
    {
        if (Blackjack.Instance.IsTournamentMode)
        {
            NGUITools.SetActive(gameObject, false);
            return;
        }
        // Playing forward and then calling Reset restarts the scale from its start each time the
        // popup opens.
        tweenScale.Play(true);
        tweenScale.enabled = true;
        tweenScale.Reset();

        this.ButtonColliderActive(true);
    }

    public void OpenPopup()
    {
        gameObject.SetActive(true);
    }

    public void ClosePopup()
    {
        expAmount = 0;
        StartCoroutine(YieldExit());
    }

    public void SetAndUpdateLabel(decimal amount)
    {
        this.expAmount = amount;
        expLabel.text = "+" + amount;
    }

    public void CountDown()
    {
        this.ButtonColliderActive(false);

        var amount	= (float) expAmount;
        previousExp =  expAmount;
                        
        Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("Amount",amount);
		App.Tracker.track(Events.GAMEPLAY_RANK_UP, parameters);
		
        Hashtable hash = new Hashtable();
        hash.Add("from", amount);
        hash.Add("to", 0);
        hash.Add("time", duration);
        hash.Add("eastype", easeType);
        hash.Add("ignoretimescale", ignoreTimeScale);
        
        hash.Add("onupdate", "UpdateExpLabel");
        hash.Add("onupdateparams", amount);
        // Closing runs when the countdown finishes, which also zeroes expAmount.
        hash.Add("oncomplete", "ClosePopup");
        iTween.ValueTo(gameObject, hash);
        rankUpEffectComplete();
        
    }

    void UpdateExpLabel(float value)
    {
        int amount = (int)value;
    
        expLabel.text = amount.ToString();
        
        

        // Emits a star whenever the truncated value changes, so at most one per tween update.
        if (previousExp != amount)
        {
            this.ShootStar(1);

            previousExp =  amount;
        }
    }

    /// <summary>
    /// Waits frame by frame while any star particles are alive, then plays the scale tween
    /// backwards and deactivates the popup after its duration.
    /// </summary>
    private IEnumerator YieldExit()
    {
        while (starSystem.IsAlive()) 
        {
            yield return 0;
        }
        tweenScale.Play(false);
        yield return new WaitForSeconds(tweenScale.duration);
        gameObject.SetActive(false);
    }

    void ShootStar(int count)
    {
        starSystem.Emit(count);
    }
    
    void ButtonColliderActive(bool isActive)
    {
        buttonCollider.enabled = isActive;
    }
    

}
