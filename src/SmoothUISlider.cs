/*
 * Animates a UISlider toward a target value by tweening the sliderTween property with Go tweens,
 * optionally filling the bar to the top several times first. Setting sliderValue, directly or
 * through SetSliderValue, chooses between an instant set and a tween chain. The chain plays
 * maxUpTimes fills, each sending OnMaxUpReached and resetting to zero, then a final tween to the
 * target. When the chain completes, the slider snaps to the target through SetSlider and
 * OnProgressTweenComplete is sent to the callback object.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class SmoothUISlider : MonoBehaviour 
{
    [SerializeField] private GoEaseType easeType = GoEaseType.Linear;
    [SerializeField] private SliderParticleEffect sliderParticleEffect;

    [SerializeField] private bool test = false;
    private float testValue = 0.5f;

    /// <summary>
    /// Number of full fills to play before the final tween; StartTweeningSlider uses it and resets
    /// it to zero.
    /// </summary>
    private int maxUpTimes = 0;
    private GameObject sendMaxUpCallBackTo;
    /// <summary>
    /// Seconds for a full 0-to-1 sweep; shorter moves take proportionally less time, but never less
    /// than minimumTime.
    /// </summary>
    [SerializeField] private float sliderTime = 2;
    [SerializeField] private float minimumTime = 1;
    private GoTweenChain chain;

    [SerializeField] private bool debug = false;

	private float mSliderValue;
    public float sliderValue 
    { 
        get { return this.mSliderValue; } 
        // Assigning a value starts the slider update immediately, so maxUpTimes must be set first,
        // as SetSliderValue does.
        set { this.mSliderValue = value; StartSlider(); } 
    }

    /// <summary>
    /// Where the last set or fill left off; tween durations are measured from it.
    /// </summary>
    public float previousSliderValue;

    private float mSliderTween;
    /// <summary>
    /// The tween configs name this property by string, so renaming it breaks them.
    /// </summary>
    public float sliderTween
    {
        get { return this.mSliderTween; }
        set { this.mSliderTween = value; }
    }

    private UISlider _slider;

    private UISlider slider
    {
        get
        {
            if (null == _slider)
            {
                _slider = GetComponent<UISlider>();
            }
            return _slider;
        }
    }



    public void SetSliderValue(float toValue, int maxUpTimes = 0, GameObject sendMaxUpCallBackTo = null)
    {
        this.maxUpTimes = maxUpTimes;

        // A null callback keeps any callback target registered earlier.
        if(sendMaxUpCallBackTo != null)
        {
            this.sendMaxUpCallBackTo = sendMaxUpCallBackTo;            
        }

        this.sliderValue = toValue;
    }

    private void StartSlider()
    {
        // While the object is inactive, the value is applied at once with no tween.
        if (!this.gameObject.activeInHierarchy)
        {
            SetSlider(mSliderValue);
        }
        else
        {
            // Rising values or pending fills tween; for example, 0.3 to 0.7 tweens, while 0.7 to
            // 0.3 with no fills snaps.
            if (this.mSliderValue > this.previousSliderValue || this.maxUpTimes > 0)
            {
                StartTweeningSlider(this.mSliderValue);
            }
            else if(this.mSliderValue <= this.previousSliderValue || this.maxUpTimes == 0)
            {
                SetSlider(this.mSliderValue);
            }            
        }
    }

    private void StartTweeningSlider(float toValue)
    {

        if (debug)
        {
            Debug.LogError("StartTweeningSlider ---------> slider up (toValue: " + toValue + ", maxUpTimes: " + maxUpTimes + ")");
        }

        // The first fill covers the remaining distance to 1; previous 0.6 with sliderTime 2 gives
        // max(0.8, 1) = 1 second.
        float timeToUse = Mathf.Max(Mathf.Abs(1 - previousSliderValue) * sliderTime, minimumTime);

        if (chain != null)
        {
            // Any running chain is destroyed so that two chains never drive sliderTween at once.
            chain.destroy();
        }

        chain = new GoTweenChain();

        // Each fill tweens sliderTween to 1 and on completion calls OnMaxUpReached, which resets
        // it to 0 for the next tween.
        var config = new GoTweenConfig().floatProp("sliderTween", 1).setEaseType(easeType).onBegin((sliderBegin) => {
            
            this.sliderParticleEffect.StartEffect();

        }).onUpdate((sliderUpdate) => { UpdateTweeningSlider(); }).onComplete((complete) => OnMaxUpReached());

        for (int i = 0; i < this.maxUpTimes; i++)
        {
            var maxUpTween = new GoTween(this,timeToUse, config);
            // Fills after the first start from empty, so they take the full sliderTime.
            timeToUse = sliderTime;
            chain.append(maxUpTween);
        }

         // Measured from previousSliderValue as it stands when the chain is built; previous 0.2 to
         // 0.8 with the defaults takes max(1.2, 1) = 1.2 seconds.
         timeToUse = Mathf.Max(Mathf.Abs(toValue - previousSliderValue) * sliderTime, minimumTime);

        var finalConfig = new GoTweenConfig().floatProp("sliderTween", toValue).setEaseType(easeType).onBegin((sliderBegin) => {

            this.sliderParticleEffect.StartEffect();

        }).onUpdate((sliderUpdate) => { UpdateTweeningSlider(); });

        var finalTween = new GoTween(this, timeToUse, finalConfig);
        chain.append(finalTween);

        // Only the end of the whole chain, not each tween, snaps to the final value and notifies
        // the callback.
        chain.setOnCompleteHandler((complete) => OnTweenComplete());
        chain.autoRemoveOnComplete = true;
        chain.play();

        // Cleared so a later value change does not replay the fills.
        maxUpTimes = 0;
    }

    void OnDisable()
    {
        // Stops tweens on disable; while the object stays inactive, StartSlider sets values
        // directly.
        Go.killAllTweensWithTarget(this);

        if (chain != null)
        {
            chain.destroy();
        }
    }

    private void UpdateTweeningSlider()
    {
        // The displayed value never goes below 0.01.
        slider.sliderValue = Mathf.Max(mSliderTween,0.01f);
    }
   

	public void SetSlider(float val)
	{
        this.slider.sliderValue = Mathf.Max(val, 0.01f);
        this.sliderParticleEffect.StopEffect();
        // Syncs the tween property and the baseline so the next tween starts from this value.
        this.mSliderTween = val;
        this.previousSliderValue = val;
        
	}

    private void OnTweenComplete()
    {
        // Guards a completion that arrives after the object is destroyed, which Unity's overloaded
        // == reports as null.
        if (this.gameObject == null)
        {
            Debug.LogError("Avoiding null in SmoothUISlider. :)");

            return;
        }

        if (debug)
        {
            Debug.LogError("OnTweenComplete - final tween complete... mSliderValue: " + mSliderTween + " / " + mSliderValue + "\n" + NGUITools.GetHierarchy(this.gameObject));
        }

        SetSlider(mSliderValue);

        // The callback goes only to an active object other than this one, through SendMessage.
        if (this.sendMaxUpCallBackTo != null
            && this.sendMaxUpCallBackTo != this.gameObject 
            && this.sendMaxUpCallBackTo.activeInHierarchy)
        {
            this.sendMaxUpCallBackTo.SendMessage("OnProgressTweenComplete");
        }
    }

    private void OnMaxUpReached()
    {
        if (this.debug)
        {
            Debug.LogError("OnMaxUpReached!");
        }

        if (this.sendMaxUpCallBackTo != null 
            && this.sendMaxUpCallBackTo != this.gameObject 
            && this.sendMaxUpCallBackTo.activeInHierarchy)
        {
            this.sendMaxUpCallBackTo.SendMessage("OnMaxUpReached");
        }

        sliderParticleEffect.StopEffect();
        // Resets the tween value and baseline to 0 so the next tween starts from empty.
        mSliderTween = 0;
        this.sliderTween = 0;
        this.previousSliderValue = 0;
    }
    
}
