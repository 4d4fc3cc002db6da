using UnityEngine;
using System.Collections;

/// <summary>
/// This ScratchCard is an overlay that is dislayed when the player
/// is rewarded the hit and run.
/// </summary>
public class ScratchCard : MonoBehaviour {
	const int TOUCHSIZE = 300;
	public GameObject scratchButton;
	public GameObject newCardButton;
	public GameObject closeButton;
	public UILabel closeButtonLabel;
	public TweenPosition cardTweenPos;
	public ParticleSystem scratchDust;
	public ParticleSystem currencyEmitter;
	public ParticleSystem confettiEmitter;
	public UITexture cardBG;

	public Color unScratchColor = Color.gray;

	/// <summary>
	/// Each prize group correlates to the prize texture.
	/// Group [0] = $10k (Gold)
	/// Group [1] = $25k (Green/Bronze)
	/// Group [2] = $50k (Azure/Silver)
	/// Group [3] = Jackpot (Purple/Gold)
	/// Group [4] = Instant Bonus Upsell [5] for the $10k
	/// </summary>
	public GameObject[] prizeGroup = new GameObject[3];

	/// <summary>
	/// Animation group for doing particle effects that are unqiue for each hit and run tier.
	/// </summary>
	public GameObject[] animationGroup = new GameObject[3];

	public UITexture uiTexture;
	public UILabel rewardLabel;
	public UILabel amountLabel;
	public UILabel costLabel;
	public GameObject instantUpsellButton;
	public GameObject scratcherUpsellWindow;

	public AudioSource audioSource;
	public AudioClip[] scratchSounds;

	private int revealScratchCount			= 0;
	private int scratchRevealThreshold;

	private Texture2D textureF;
	
	private int scratchWidth;
	private int scratchHeight;

	private GameObject scratchAreaGO;

	private bool isDragging				= false;

	private bool _isRevealed			= false;
	private bool isInitialized			= false;

	private decimal reward				= 0;

	private Vector3 prevMousePos		= Vector3.zero;
	private Vector3 localPoint			= Vector3.zero;

	/// <summary>
	/// These are the starting and ending positions of the scratch card when popping it open and closed.
	/// </summary>
	private Vector3 startPosition		= new Vector3(0f, 991f, 0f);
	private Vector3 endPosition			= new Vector3(0f, -1075f, 0f);

	private float timeStartedScratch	= 0f;
	private int animationIndex;

	ScratchCardType scratchCardType;

	bool prohibitScratching = false;

	private void Init () {
		NGUITools.SetActive(currencyEmitter.gameObject, App.StoreConfig.CurrencyTheme.mainCurrencyType == StoreCurrencySprites.Cash);
		NGUITools.SetActive(confettiEmitter.gameObject, App.StoreConfig.CurrencyTheme.mainCurrencyType != StoreCurrencySprites.Cash);
		if (!isInitialized) {
			cardBG.mainTexture = GameColorTheme.currentGameColorTheme.ScratchCardTexture;

			scratchAreaGO = uiTexture.gameObject;
			UIEventListener.Get(scratchAreaGO).onPress += OnTouchDown;

			UIEventListener.Get(instantUpsellButton).onClick += OnClickInstantUpsell;

			textureF = Instantiate(GameColorTheme.currentGameColorTheme.ScratchLayerTexture) as Texture2D;
			if (textureF.format != TextureFormat.ARGB32 &&
				textureF.format != TextureFormat.RGBA32 &&
				textureF.format != TextureFormat.RGB24 &&
				textureF.format != TextureFormat.Alpha8) {
				Debug.LogError("Scratch layer must be a writable format of RGBA32, ARGB32, RGB24, or Alpha8. Scratching is prohibited. -- QX");
				prohibitScratching = true;
			}
			scratchWidth			= textureF.width;
			scratchHeight			= textureF.height;
			scratchRevealThreshold	= (int)(scratchWidth * scratchHeight * 0.9f);

			uiTexture.mainTexture   = textureF;

			isInitialized			= true;
		}
	}

	/// <summary>
	/// Must be public so that it can be invoked, from a notification that
	/// is listening for either tournament or duels closing.
	/// </summary>
	public void ResetCard () {
		NGUITools.SetActive(scratchAreaGO, true);

		NGUITools.SetActive(newCardButton, false);
		NGUITools.SetActive(closeButton, false);
		_isRevealed				= false;

		revealScratchCount		= 0;
		for (int i = 0; i < prizeGroup.Length; i++) {
			NGUITools.SetActive(prizeGroup[i], false);
		}
		if (!prohibitScratching) {
			SetAllPixelAlpha(1);
			textureF.Apply();
		}
		NGUITools.SetActive(scratchButton, true);
	}
	
	/// <summary>
	/// Sets the up scratcher.  We expect to have a Purchase model, so that we can
	/// grab the scratch card type and the amount of credits the scratch card is worth.
	/// </summary>
	/// <param name="purchase">Purchase.</param>
	public void SetUpScratcher(PurchaseModel purchase, ScratchCardType scratchCardType) {
		Init();
		ResetCard();
		closeButtonLabel.text	= Localization.Localize("collect", string.Empty);
		reward					= purchase.ScratchCardAmount;

		this.scratchCardType	= scratchCardType;
		switch (scratchCardType) {
			case ScratchCardType.FREE_CREDITS_10:
				NGUITools.SetActive(prizeGroup[0], true);
				rewardLabel.text		= "+" + reward.ToString(Game.intFormat);
				animationIndex			= 0;
				break;
			case ScratchCardType.FREE_CREDITS_25:
				NGUITools.SetActive(prizeGroup[1], true);
				rewardLabel.text		= "+" + reward.ToString(Game.intFormat);
				animationIndex			= 1;
				break;
			case ScratchCardType.FREE_CREDITS_50:
				NGUITools.SetActive(prizeGroup[2], true);
				rewardLabel.text		= "+" + reward.ToString(Game.intFormat);
				animationIndex			= 2;
				break;
			case ScratchCardType.JACKPOT:
				NGUITools.SetActive(prizeGroup[3], true);
				rewardLabel.text		= "+" + reward.ToString(Game.intFormat);
				animationIndex			= 3;
				break;
			case ScratchCardType.INSTANT_BONUS_UPSELL:
				NGUITools.SetActive(prizeGroup[4], true);
				rewardLabel.text		= Localization.Localize("two_for_one", string.Empty);
				amountLabel.text		= (purchase.ScratchCardAmount * 2).ToString(Game.intFormat);
				costLabel.text			= Localization.Localize("for_lower", string.Empty) + " $" + purchase.SalePrice;
				animationIndex			= 4;
				closeButtonLabel.text	= Localization.Localize("continue", string.Empty);
				break;
			default:
				reward					= 0;
				Debug.LogError("As Dana always says, this should never happen.");
				break;
		}
		_scratchCardSetup				= true;
	}

	/// <summary>
	/// Handles a touch or dragging over the scratch card.  This will loop until isDown is false.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="isDown">If set to <c>true</c> is down.</param>
	void OnTouchDown (GameObject sender, bool isDown) {
		isDragging = isDown;
		if (isDown && !prohibitScratching)
			StartCoroutine(ProcessDragging());		
	}

	/// <summary>
	/// Coroutine for when the user is dragging over the card.
	/// </summary>
	/// <returns>The dragging.</returns>
	IEnumerator ProcessDragging () {
		while (isDragging) {
			ProcessTouch();
			yield return null;
		}
	}

	/// <summary>
	/// We are using the NGUI harness for determining the touch and screen coords.  We pass
	/// these coords to a method that is designed to scratch the UITexutre.
	/// </summary>
	void ProcessTouch () {
		localPoint   = UICamera.lastTouchPosition;

		RaycastHit hit = UICamera.lastHit;
        Vector2 pixelUV = hit.textureCoord;
        pixelUV.x *= scratchWidth;
        pixelUV.y *= scratchHeight;
        ScratchPoint((int)(pixelUV.x), (int)(pixelUV.y));
	}

	/// <summary>
	/// Sets the texture's pixel alpha, we invoke this method
	/// when we restart the ScratchCard.
	/// </summary>
	/// <param name="alphaValue">Alpha value.</param>
	void SetAllPixelAlpha (int alphaValue) {
		for (int x = 0; x < scratchWidth; x++) {
			for (int y = 0; y < scratchHeight; y++) {
				Color pixel = textureF.GetPixel(x, y);
				pixel.a = alphaValue;
				textureF.SetPixel(x, y, pixel);
			}
		}
	}

	/// <summary>
	/// Process the pixels that need to be scratched over the UITexture. We are essentially doing
	/// and circle Sweep to determine the pixels that need to be turned on and off.	
	/// </summary>
	/// <param name="uvCoordX">X pixel coordinate on the texture.</param>
	/// <param name="uvCoordY">Y pixel coordinate on the texture.</param>
	void ScratchPoint (int uvCoordX, int uvCoordY) {
		int w = TOUCHSIZE;
		for (var i = -w; i <= w; i++) {
			for (var j = -w; j <= w; j++) {
				int x = uvCoordX + i;
				int y = uvCoordY  + j;
				float pixelDist = new Vector2(i, j).sqrMagnitude;
				if (pixelDist < w) {
					ClampPixels(x, y);
				}
			}
		}
		textureF.Apply();
	}

	/// <summary>
	/// Ensures that the X and Y coords are not out of bounds.
	/// </summary>
	/// <param name="X">X.</param>
	/// <param name="Y">The y coordinate.</param>
	void ClampPixels (int X, int Y) {
		if (X <= 0) X = 0;
		if (X >= scratchWidth) X = scratchWidth - 1;
		if (Y <= 0) Y = 0;
		if (Y >= scratchHeight) Y = scratchHeight - 1;
		ClearPixelAt(X, Y);
	}

	/// <summary>
	/// Clears a pixel at the give (X,Y). This method will kick off the 
	/// reveal animation once the player has revealed the threshold reveal limit.
	/// </summary>
	/// <param name="X">(Should never be negative) - The X coordinate.</param>
	/// <param name="Y">(Should never be negative) - The y coordinate.</param>
	void ClearPixelAt (int X, int Y) {
		Color currentColor = textureF.GetPixel(X, Y);
		if (currentColor.a != 0) {
			PlayScratchDust();
			PlayRandomScratchSound();
			currentColor.a = 0;
			textureF.SetPixel(X, Y, currentColor);

			revealScratchCount++;
			if (!_isRevealed && revealScratchCount >= scratchRevealThreshold) {
				HandleReveal();
			}
		}
	}

	void HandleReveal () {
		Debug.LogWarning("SCRATCH COMPLETE");
		_isRevealed		 = true;
		// Turn off scratch.
		NGUITools.SetActive(scratchButton, false);
		NGUITools.SetActive(scratchAreaGO, false);
		OnCompleteReveal();
	}

	/// <summary>
	/// This method kicks of the pop-up display for the prize animation.
	/// We fade into this animation so that there's no weird pops or disappears,
	/// as we would if we instantiated or prepared this animation when the scratchcard
	/// initialized or reset (not the way to do it).
	/// </summary>
	void OnCompleteReveal () {
		StartCoroutine(yieldOnComplete());
	}

	IEnumerator yieldOnComplete () {
		Resources.UnloadUnusedAssets();
		yield return new WaitForEndOfFrame();
		Debug.LogWarning("REVEAL REWARD GROUP");
		NGUITools.SetActive(animationGroup[animationIndex], true);
		yield return new WaitForSeconds(3f);
		TurnOnCloseButton();
	}

	/// <summary>
	/// Closes the ScratchCard Window.
	/// </summary>
	void NoRewardAnimateOut () {
		PlayCloseAnimation();
		ScratchCardHandler.Instance.Clear();
	}

	/// <summary>
	/// This should only be invoked if the player has more than
	/// one hit and run remaining. This methods, activates the hit and run
	/// button on the base game.
	/// </summary>
	void RewarAndNewScratchCard () {
		Debug.LogWarning("ADD NEW SCRATCH CARD");
		RewardAnimateOut();
		StoreWindowManager.Instance.Add(scratcherUpsellWindow);
	}

	/// <summary>
	/// Animates the card out and gives the player the reward.
	/// </summary>
	void RewardAnimateOut () {
		Debug.LogWarning("REWARD AND CLEAR");
		PlayCloseAnimation();
		if (scratchCardType != ScratchCardType.INSTANT_BONUS_UPSELL) {
			App.Player.AddCredits(reward);
			App.Player.SaveState();
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		}
		ScratchCardHandler.Instance.Clear();
	}

	void PlayCloseAnimation () {
		NGUITools.SetActive(closeButton, false);
		NGUITools.SetActive(newCardButton, false);
		NGUITools.SetActive(animationGroup[animationIndex], false);

		cardTweenPos.from = Vector3.zero;
		cardTweenPos.to   = endPosition;
		cardTweenPos.Reset();
		cardTweenPos.Play(true);
		CancelInvoke();
		Invoke("CloseWindow", cardTweenPos.duration + cardTweenPos.delay + 0.1f); // Add a little time, (100ms) so that we aren't overlapping.
	}

	/// <summary>
	/// A button that is present in the inspector for the designer, so that
	/// they can scratch the card all the way off instead of dragging the card.
	/// </summary>
	void OnClickScratchButton () {
		HandleReveal();
	}

	void OnClickInstantUpsell (GameObject sender) {
		PlayCloseAnimation();
		ScratchCardHandler.Instance.PurchaseCurrentUpsell(reward);
	}

	void CloseWindow () {
		cardTweenPos.from = startPosition;
		cardTweenPos.to   = Vector3.zero;
		_scratchCardSetup = false;
		NGUITools.SetActive(gameObject, false);
	}

	/// <summary>
	/// Turns on the close button, after the animation has played.
	/// </summary>
	void TurnOnCloseButton () {
		NGUITools.SetActive(closeButton, true);
		NGUITools.SetActive(newCardButton, true);
	}

	/// <summary>
	/// Plays a random scratch sound.
	/// </summary>
	void PlayRandomScratchSound () {
		if (Time.time - timeStartedScratch > 0.42f) {
			int randomSound	= Random.Range(0, 2);
			audioSource.PlayOneShot(scratchSounds[randomSound]);
			timeStartedScratch = Time.time;
		}
	}

	/// <summary>
	/// Plays the scratch dust.
	/// </summary>
	void PlayScratchDust () {
		Vector3 p		= UICamera.lastHit.point;
		p.z				= scratchDust.transform.position.z;
		scratchDust.transform.position = p;
		scratchDust.Play();
	}

	// Static boolean scratchCard setup, we need to display a ScratchCard sometimes if someone makes
	// an IN-APP purchase if they (hacked or not) unlock the menu in the app, they get mad.
	static bool _scratchCardSetup = false;
	private void OnEnable () {
		if (!_scratchCardSetup) {
			Debug.LogError("ScratchCard attempting to show when not prepared to show! Disabling ScratchCard window! (Double-purchase, Avoiding soft crash on ScratchCard)");
			NGUITools.SetActive(gameObject, false);
		}
	}
}
