/*
 * Shows a player's total spend on a tiered bonus bar. Init reads App.Player.TotalPurchase and
 * fills the amount and percent labels from the two arrays. OnEnable starts an iTween value tween
 * from 0 to a fraction of the top tier, and iTween calls UpdateTotalSpent by name each step to
 * move both sliders and update the spend label, color and bonus percent. OnDisable stops the tween
 * and resets the sliders to their 0.01 minimum.
 */
using UnityEngine;
using System.Collections;

public class UIPlayerCard : MonoBehaviour {

   
    public bool ignoreTimeScale = false;
    public UISlider progressBar;
    public UISlider progressBar2;

    public UILabel totalSpentLabel;
    public UILabel currentBonus;
    public UILabel xAwayLabel;

    public UISprite barForegroundSprite;

    public Transform background;

    public Color[] tierColors;
    public UILabel[] amountLabels;
    public UILabel[] percentLabels;

    private int dollarsSpent = 0;

    /// <summary>
    /// Becomes true only when Init finds a player and both label arrays are non-empty; otherwise
    /// OnEnable does not animate.
    /// </summary>
    private bool isReady = false;

    /// <summary>
    /// Small mode scales the bar to 100 dollars instead of the last entry of totalAmounts.
    /// </summary>
    public bool isSmall = false;

	public float sliderTime = 3.0f;

	public iTween.EaseType easeType = iTween.EaseType.easeInExpo;

    /// <summary>
    /// Read by slider tenths: index floor(val * 10), so 11 entries cover 0.0 through 1.0.
    /// </summary>
    public int[] bonusPercents = {
        0,
        10,
        20,
        30,
        40,
        75,
        100,
        125,
        150,
        175,
        200
    };

    /// <summary>
    /// The last entry is the full-bar amount outside small mode.
    /// </summary>
    public int[] totalAmounts = {
        0,
        100,
        200,
        300,
        400,
        500,
        600,
        700,
        800,
        900,
        1000
    };
// Use this for initialization
	void Awake ()
	{
        Init();
    }

    void OnEnable()
    {
        if (isReady)
        {
            // previousOne is 0, so in small mode the target fraction is the whole spend divided by
            // 100.
            TweenSlider(dollarsSpent, 0);
        }
    }

    void OnDisable()
    {
        // Stops any running tween before the sliders are reset, so a late update cannot move them
        // again.
        iTween.Stop(gameObject);
        ResetSlider();
    }

    private void Init()
    {
        if (App.Player == null) return;
        
        // Spend is truncated to whole dollars, so 19.99 becomes 19.
        SetTotalSpent = (int)App.Player.TotalPurchase;

        if(amountLabels.Length <= 0 || percentLabels.Length <= 0)
        {
            isReady = false;
            return;
        }

        // Amounts are shown with a leading $, and percents with a trailing %.
        UpdateLabels(amountLabels, totalAmounts, false);
        UpdateLabels(percentLabels, bonusPercents, true);

        isReady = true;
    }

    public int SetTotalSpent
    {
        get
        {
            return this.dollarsSpent;
        }

        set
        {
            dollarsSpent = value;
        }
    }

    public void SetBonusValues(int[] values)
    {
        // The percent labels are redrawn at once; the bar picks up the new values on its next
        // update.
        bonusPercents = values;
        UpdateLabels(percentLabels, bonusPercents, true);
    }

    public void SetSpendValues(int[] values)
    {
        totalAmounts = values;
        UpdateLabels(amountLabels, totalAmounts, false);
    }

    public void SetMessage(string msg)
    {
        if(xAwayLabel != null)
        {
            xAwayLabel.text = msg;
        }
    }

    public void ResetSlider()
    {
        if(progressBar2 != null)
        {
			// 0.01 is the same minimum that UpdateTotalSpent applies during the tween.
			progressBar2.sliderValue = 0.01f;
        }
		
		progressBar.sliderValue = 0.01f;
    }
	
	private void UpdateLabels(UILabel[] labels, int[] values, bool isPercent )
	{
		for(int i = 0;i<labels.Length;i++)
		{
			if(null == labels[i])
			{
				// Returns at the first null label, so later labels keep whatever state they
				// already had.
				return ;
			}
			
			if(i<values.Length)
			{
				labels[i].gameObject.SetActive(true);
				
				labels[i].text = (isPercent ? values[i].ToString() + "%" : "$" + values[i].ToString());
			}
			else
			{
				// Labels past the end of the values array are hidden.
				labels[i].gameObject.SetActive(false);
			}
		}
	}
	
	private void TweenSlider(float totalSpent, int previousOne)
	{
		
		float newTotal;
		
		if(totalSpent<1000)
		{
            if(isSmall)
            {
                // Example in small mode: a spend of 45 gives a target of 0.45.
                newTotal = (float)(totalSpent - previousOne)/(float)100;
            }
            else
            {
                // Example outside small mode: a spend of 250 with a top amount of 1000 gives a
                // target of 0.25.
                newTotal = (float)totalSpent/(float)totalAmounts[totalAmounts.Length-1];
            }
		}
		else
		{
			// A spend of 1000 or more tweens past 1, for example 1500 gives 1.5; the index and
			// color lookups clamp at their top.
			newTotal = (float)(dollarsSpent)/(float)totalAmounts[totalAmounts.Length -1];
		}
		
		float from = 0.0f;
        Hashtable args = new Hashtable
        {
            {"from", from},
            {"to", newTotal},
            {"time", sliderTime},
            {"easetype", easeType},
            {"ignoretimescale", ignoreTimeScale},
            {"onupdate", "UpdateTotalSpent"},
            {"onupdateparams", from},
            {"oncomplete", "OnComplete"}
        };

        // iTween calls UpdateTotalSpent and OnComplete by name through the onupdate and oncomplete
        // strings, so renaming those methods breaks the animation.
        iTween.ValueTo(gameObject, args);
	}
	
    
	private void OnComplete()
	{
		iTween.Stop(gameObject);
	}
	
	private int GetIndexFromSliderValue(float val)
	{
		// Example: 0.37 gives floor(3.7) = 3, which is 30 percent with the default array. Values
		// above 1 are clamped to the last index.
		int index = Mathf.Min(Mathf.FloorToInt(val * 10), (bonusPercents.Length - 1));
		
		return index;
	}
	
	private void UpdateTotalSpent(float val)
	{
		progressBar.sliderValue = Mathf.Max(val, 0.01f);
		float val2 = val*10;
		// The second bar moves in whole tenths; for example, 0.37 floors to 0.3.
		float newVal = Mathf.Floor(val2)/10;
		
		if(progressBar2 != null)
		{
			progressBar2.sliderValue = Mathf.Max(newVal, 0.01f);
		}
		
		// will get us a value between 0 - $1000.  The slider val goes from 0-1 
		// so when it's tweening the value of total spent will be some value between 0-$1000
		// This change is for players with small purchases.
		float newSpentTotalVal;
        if (isSmall)
        {
            if(dollarsSpent < 1000) 
            {
                // In small mode the label counts from totalAmounts[0] up by 100 times val; with
                // the defaults, 0.37 shows $37.
                newSpentTotalVal = totalAmounts[0] + (100 * val);        
            }
            else
            {
                // For small mode at 1000 dollars or more, the label uses totalAmounts[1] as the
                // full scale.
                newSpentTotalVal = totalAmounts[1] * val;        
            }            
	    }
        else
        {
            // Outside small mode the label is the top amount times val; for example, 1000 × 0.37
            // shows $370.
            newSpentTotalVal = totalAmounts[totalAmounts.Length-1] * val;        
        }
		
		int amount = Mathf.FloorToInt(newSpentTotalVal);
		
		if(null != totalSpentLabel)
		{
			totalSpentLabel.text = "$" + amount.ToString();
		}
		
		if(null != barForegroundSprite)
		{
			// tierColors needs at least six entries, because ReflectColorFromValue returns values
			// from 0 to 5.
			barForegroundSprite.color = tierColors[ReflectColorFromValue(val)];
		}
		
		if(currentBonus != null)
		{
			currentBonus.text = bonusPercents[GetIndexFromSliderValue(val)].ToString() + "%";
		}
		
		MatchForegroud();
	}
	
	private void MatchForegroud()
	{
		if(null != background)
		{
			// Copies the progress bar foreground's scale to the background so both grow together.
			background.localScale = progressBar.foreground.localScale;			
		}
	}
	
	private void UpdateBarColor(Color c)
	{
		barForegroundSprite.color = c;
	}
	
	private int ReflectColorFromValue(float val)
	{
		// Maps val to a color tier at the thresholds 0.1, 0.3, 0.5, 0.7 and 0.9; for example, 0.37
		// gives tier 2 and anything from 0.9 up gives tier 5. Negative values fall through to 0.
		int i = 0;
		
		if(val >= 0.9f)
		{
			i = 5;
			return i;
		}
		
		if(val >= 0.7f)
		{
			i = 4;
			return i;
		}
		
		if(val >= 0.5f)
		{
			i = 3;
			return i;
		}
		
		if(val >= 0.3f)
		{
			i = 2;
			return i;
		}
		
		if(val >= 0.1f)
		{
			i = 1;
			return i;
		}
		
		if(val >= 0.00f)
		{
			i = 0;
			return i;
		}
		
		return i;
	}
}
