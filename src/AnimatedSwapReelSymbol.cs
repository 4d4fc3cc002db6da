/*
 * Flips a reel symbol sprite to a new image. Play records the new sprite name, and a quarter
 * second later the object tweens 90 degrees about Y. When that tween finishes, the sprite name is
 * swapped and a rotation back to the original begins. For a top symbol, the reel's first 2D symbol
 * strip is also told to swap the symbol at the stored position, so SetupReelPos must be called
 * before Play.
 */
using UnityEngine;

public class AnimatedSwapReelSymbol : MonoBehaviour
{
	public UISprite symbolSprite;
	Quaternion originalRotation;

	public enum AnimatedSwapStyle
	{
		AnimatedFlipX
	};

	public AnimatedSwapStyle specialSymbolType = AnimatedSwapStyle.AnimatedFlipX;
	private string swapSymbolTo = "";
	private int reelPosX;
	private int reelPosY;
	private bool isTopSymbol;

	void OnEnable()
	{
		CancelInvoke();
	}

	void Awake()
	{
		if (symbolSprite == null)
		{
			symbolSprite = GetComponent<UISprite>();
		}
		originalRotation = transform.localRotation;
	}

	public void SetupReelPos(int posX, int posY, bool topSymbol)
	{
		reelPosX = posX;
		reelPosY = posY;
		isTopSymbol = topSymbol;
	}

	public void Play(string newSymbol)
	{
		// Resetting the rotation first makes a new Play start its flip from the original
		// orientation.
		transform.localRotation = originalRotation;
		swapSymbolTo = newSymbol;

		switch (specialSymbolType)
		{
			case AnimatedSwapStyle.AnimatedFlipX:
				CancelInvoke();
				Invoke("AnimateSymbolSwapStart", 0.25f);
				break;
		}
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	void AnimateSymbolSwapStart()
	{
		
		Quaternion rotation = Quaternion.Euler(originalRotation.eulerAngles + new Vector3(0f, 90, 0f));
		TweenRotation tr = TweenRotation.Begin(gameObject, 0.2f, rotation);
		// The tween invokes the midpoint handler by name on this object when it finishes.
		tr.callWhenFinished = "AnimateSymbolSwapMidPoint";
		tr.method = UITweener.Method.EaseIn;
		tr.eventReceiver = gameObject;
	}

	void AnimateSymbolSwapMidPoint()
	{
		symbolSprite.spriteName = swapSymbolTo;

		Quaternion rotation = Quaternion.Euler(originalRotation.eulerAngles + new Vector3(0f, 0, 0f));
		TweenRotation tr = TweenRotation.Begin(gameObject, 0.35f, rotation);
		tr.method = UITweener.Method.BounceIn;
		
		AnimateSymbolSwapFinished();
	}
	
	void AnimateSymbolSwapFinished()
	{
		if (isTopSymbol)
		{
			if (MonoSingleton<ReelsManager>.Instance.reels[reelPosX].reel2DSymbolStrips[0] != null)
			{
				MonoSingleton<ReelsManager>.Instance.reels[reelPosX].reel2DSymbolStrips[0].SwapSymbol(reelPosY, swapSymbolTo, false);
			}
		}
	}
}
