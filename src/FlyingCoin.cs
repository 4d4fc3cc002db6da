/*
 * One coin in a coin stack animation driven by a GeneralCoinStack, which Init must supply before
 * either Setup call. SetupEnter drops the coin from an offset into its stacked slot with
 * staggered, jittered delays. SetupExit flies the coin to the stack's cash-out target; on arrival
 * the coin asks the stack to play its effect and then deactivates itself.
 */
using UnityEngine;
using System;

public class FlyingCoin : MonoBehaviour  
{
	public UISprite sprite;
	public ChangeFlatChipColor chipColorChanger;
	
	GeneralCoinStack mGeneralCoinStack;
	
	public void Init(GeneralCoinStack generalCoinStack)
	{
		mGeneralCoinStack = generalCoinStack;
	}
	
	public void SetupEnter(UITweener.Method tweenType, float fallIntervalTime, bool chipColorChange, int index)
	{
		// Coins with a higher index draw above the lower ones.
		sprite.depth = mGeneralCoinStack.baseDepth + index;
		
		if(chipColorChange && chipColorChanger != null)
			chipColorChanger.ChangeColor(UnityEngine.Random.Range(0, 6));
		
		// The horizontal scatter narrows up the stack. With 10 coins, index 0 may scatter by the
		// full randomX and index 5 by half of it.
		float randomPositionRatio = (float)index / (float)mGeneralCoinStack.numberOfCoins;
		float localRandomX = mGeneralCoinStack.randomX * (1.0f - randomPositionRatio);
		
		Vector3 localPosition = this.transform.localPosition;
		localPosition.x = UnityEngine.Random.Range(-localRandomX, localRandomX + 1.0f) + mGeneralCoinStack.fallStartOffset.x;
		// The coin starts fallStartOffset away from its final slot, which sits at index *
		// coinSpacing.
		localPosition.y = localPosition.y + index * mGeneralCoinStack.coinSpacing + mGeneralCoinStack.fallStartOffset.y;
		this.transform.localPosition = localPosition;
			
		Vector3 toPosition = new Vector3(this.transform.localPosition.x, index * mGeneralCoinStack.coinSpacing, this.transform.localPosition.z);
		// Each coin waits one more fallIntervalTime per index, plus 10 to 50 ms of jitter. With an
		// interval of 0.1, index 2 starts after about 0.31 to 0.35 s.
		float delay = (index + 1) * fallIntervalTime + UnityEngine.Random.Range(0.01f, 0.05f);
		
		TweenPosition twPosition = TweenPosition.Begin(gameObject, mGeneralCoinStack.fallTime, toPosition);
		twPosition.method = tweenType;
		twPosition.delay = delay;
		twPosition.ignoreTimeScale = false;
		// TweenPosition.Begin reuses an existing tween component, so this clears any
		// OnTweenComplete callback left over from an exit tween.
		twPosition.callWhenFinished = string.Empty;
	}
	
	public void SetupExit(UITweener.Method tweenType, int index)
	{
		float tweenDuration = mGeneralCoinStack.flyTime + UnityEngine.Random.Range(-0.1f, 0.1f);
		// The target is converted into the parent's local space because TweenPosition animates the
		// local position.
		Vector3 destination = transform.parent.InverseTransformPoint(mGeneralCoinStack.cashOutTarget.position);
		
		TweenPosition tweenPosition = TweenPosition.Begin (gameObject, tweenDuration, destination);
		tweenPosition.method = tweenType;
		// The delay shrinks as the index grows, so the top coins leave no later than the lower
		// ones, with up to 60 ms of jitter.
		tweenPosition.delay = mGeneralCoinStack.cashOutDelay + (mGeneralCoinStack.numberOfCoins - index) / (mGeneralCoinStack.CashOutSpeed * mGeneralCoinStack.numberOfCoins) + UnityEngine.Random.Range(0.00f, 0.06f);
		tweenPosition.callWhenFinished = "OnTweenComplete";
		tweenPosition.ignoreTimeScale = false;
		
		tweenPosition.eventReceiver = gameObject;
	}
	
	/// <summary>
	/// Called by name through the eventReceiver and callWhenFinished that SetupExit sets.
	/// </summary>
	void OnTweenComplete()
	{
		mGeneralCoinStack.PlayEffect();
		NGUITools.SetActive(gameObject, false);
	}
	
	void CleanTweens(GameObject coinObject)
	{
		UITweener[] tweens = coinObject.GetComponents<UITweener>();
		
		for(int i = 0; i < tweens.Length; i++)
			Destroy(tweens[i]);
	}
	
}
