/*
 * Lays out one blackjack hand of card objects and shows its result banner. AddToHand offsets each
 * card from the previous one. It also gives the card UI widget depths above that card, so later
 * cards draw over earlier ones. TransferToOtherHand moves a card into the paired hand.
 * ToggleMoveHand and ShowHighlight move the hand and its double-down button between two preset
 * positions per orientation, and a layout-change event reapplies the last ToggleMoveHand choice.
 * Each Show method sets the result text and the tween, and turns on exactly one of four coloured
 * backgrounds.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.EpixCode.Util.Events;

public class HandLayout : MonoBehaviour {

	/// <summary>
	/// From the second card onward, each card sits xDistance along x and zDistance along z past the
	/// previous card's local position.
	/// </summary>
	public float xDistance = 20;
	public float zDistance = 20;
	public float zRotate = 20;
	
	public GameObject testPrefab;
	
	public GameObject spawnLocation;
	public List<GameObject> handCards = new List<GameObject>();
	
	public Vector3 HandPosition1Landscape = Vector3.zero;
	public Vector3 HandPosition2Landscape = Vector3.zero;
	public Vector3 doubleDownPosition1Landscape = Vector3.zero;
	public Vector3 doubleDownPosition2Landscape = Vector3.zero;
	public Vector3 doubleDownScaleLandscape = Vector3.one;
	
	public Vector3 HandPosition1Portrait = Vector3.zero;
	public Vector3 HandPosition2Portrait = Vector3.zero;
	public Vector3 doubleDownPosition1Portrait = Vector3.zero;
	public Vector3 doubleDownPosition2Portrait = Vector3.zero;
	public Vector3 doubleDownScalePortrait = Vector3.one;
	
	public Vector3 HandPosition1Tournament_P = Vector3.zero;
	
	public GameObject sayBox;
	public GameObject greenBG;
	public GameObject redBG;
	public GameObject blueBG;
	public GameObject yellowBG;
	public UISprite winLostRect;
	public GameObject blackjackIcon;
	public GameObject overlay;
	public UILabel handScore;
	public UILabel winLose;
	public TweenScale winLoseAnimation;
	
	public HandLayout otherHand;
	public GameObject otherHandCardGrp;
	public bool isMoveableHand = false;
	
	public GameObject doubleDownButton;
	
	public TweenScale cardGrpTS;
	
	private bool isBlackJack  = false;
	
	/// <summary>
	/// Set only when a moveable hand goes to position 1 in landscape; ShowHighlight reads it to
	/// pick positions, and only ClearHand resets it.
	/// </summary>
	private bool isSplit = false;
	private int handCount = 0;
	/// <summary>
	/// Each new card's widget depths become the matching widget of the previous card plus
	/// maxDepthLimit + 1, which is 4.
	/// </summary>
	private int maxDepthLimit = 3;
	private GameObject previousCard;
	private GameObject currentCard;
	/// <summary>
	/// Last value passed to ToggleMoveHand, which OnLayoutChanged reapplies so the hand keeps its
	/// side after an orientation change.
	/// </summary>
	private bool cardPos = false;
	
	void Awake () 
	{
		ShowSayBox( false );
		EventExtension.AddEventListener( this, "RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, OnLayoutChanged, 1);
		// Starts a moveable hand at its position 2 for the current layout.
		ToggleMoveHand(false);
	}
	
	void OnLayoutChanged( IEventObject obj )
	{
		ToggleMoveHand(cardPos);
	}
	
	void Start () {
	}
	
	void OnDestroy()
	{
		// Listener removal is skipped when the layout manager instance is already gone.
		if( Application.isPlaying && UISavedLayoutsManager.Instance != null )
		{
			EventExtension.RemoveEventListener( this, "RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, OnLayoutChanged );
		}
	}
	
	public void RearrangeCardDepths(GameObject playingCard)
	{
		// Needs at least two cards, so that previousCard holds the card added before this one.
		if( handCards.Count > 1 )
		{
			UIWidget[] handCardWidgets = previousCard.GetComponentsInChildren<UIWidget>(true);
			UIWidget[] playingCardWidgets = playingCard.GetComponentsInChildren<UIWidget>(true);
			
			if ( handCardWidgets.Length > 0 )
			{
				int maxIndex = 0;
				for ( int i = 0; i < handCardWidgets.Length; ++i )
				{
					if ( handCardWidgets[i].depth > maxIndex )
					{
						maxIndex = handCardWidgets[i].depth;
					}
				}
				
				for ( int j = 0; j < handCardWidgets.Length; ++j )
				{
					int tempDepth = handCardWidgets[j].depth;
					// tempExponent and tempDepthOffsetLimit cancel, so each depth becomes the
					// previous card's depth + maxDepthLimit + 1; depths 5, 6, 7 become 9, 10, 11.
					// Widgets are paired by index in GetComponentsInChildren order, so both cards
					// need matching hierarchies.
					int tempExponent = maxIndex - tempDepth;
					int tempDepthOffsetLimit = maxDepthLimit - tempExponent;
					playingCardWidgets[j].depth = tempDepth + tempExponent + tempDepthOffsetLimit + 1;
				}
			}
		}
	}
	
	/// <summary>
	/// Applies the same depth rule to the other hand's first card, placing it above the given card.
	/// </summary>
	public void ArrangeDepthForSecondHand( GameObject previousCard )
	{
		if ( otherHand != null && otherHandCardGrp != null && otherHand.handCards.Count > 0)
		{
			UIWidget[] handCardWidgets = previousCard.GetComponentsInChildren<UIWidget>(true);
			UIWidget[] otherHandCardWidgets = otherHand.handCards[0].GetComponentsInChildren<UIWidget>(true);
			if ( handCardWidgets.Length > 0 )
			{
				int maxIndex = 0;
				for ( int i = 0; i < handCardWidgets.Length; ++i )
				{
					if ( handCardWidgets[i].depth > maxIndex )
					{
						maxIndex = handCardWidgets[i].depth;
					}
				}
				for ( int j = 0; j < handCardWidgets.Length; ++j )
				{
					int tempDepth = handCardWidgets[j].depth;
					int tempExponent = maxIndex - tempDepth;
					int tempDepthOffsetLimit = maxDepthLimit - tempExponent;
					otherHandCardWidgets[j].depth = tempDepth + tempExponent + tempDepthOffsetLimit + 1;
				}
			}
		}
	}
	
	
	public void AddToHand( GameObject playingCard )
	{
		// previousCard must be updated before the calls below, since positioning and both depth
		// passes read it.
		previousCard = currentCard;
		currentCard = playingCard;
		handCards.Add(currentCard);
		
		UpdateCardPosition( currentCard );
		RearrangeCardDepths( currentCard );
		ArrangeDepthForSecondHand( currentCard );
	}
	
	public void RemoveCard(GameObject playingCard, bool destroyIt)
	{
		handCards.Remove(playingCard);
		// When the newest card is removed, the last remaining card becomes current, or null if the
		// hand is empty; previousCard keeps its value.
		if( playingCard == currentCard )
		{
			currentCard = handCards.Count > 0 ? handCards[handCards.Count - 1] : null;
		}
		if( destroyIt )
		{
			Destroy(playingCard);
		}
	}
	
	public void TransferToOtherHand(GameObject playingCard)
	{
		// Moves this hand to its split position and reparents the card under the other hand. It
		// then drops the card here without destroying it, and the other hand positions and layers
		// it after its own last card.
		if(otherHand != null)
		{
			ToggleMoveHand(true);
			playingCard.transform.parent = otherHand.transform;
			RemoveCard(playingCard, false);
			otherHand.AddToHand(playingCard);
		}
		else 
		{ 
			Debug.LogWarning("HandLayout::OtherHand list is null"); 	
		}
	}
	
	
	/*
		- New Separate Hand Layout for in game landscape
		the following positional code will handle this
	 */
	public void ToggleMoveHand(bool trueFalse)
	{		
		// Only hands flagged isMoveableHand move. True selects position 1 and false position 2 for
		// the current orientation, each also moving and scaling the double-down button; any layout
		// other than Landscape uses the portrait values.
		if(!isMoveableHand)
			return;
		
		Debug.Log (trueFalse);
		Debug.LogWarning("SAVE LAYOUT = " + UISavedLayoutsManager.currentLayoutType);
		if(trueFalse == true) // This is the left hand (the one that moves)
		{
			if(UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape)
			{
				// isSplit is set only in landscape; portrait leaves it unchanged.
				isSplit = true;
				if(transform != null)
					transform.localPosition = HandPosition1Landscape;
				
				if(doubleDownButton != null)
				{
					doubleDownButton.transform.localPosition = doubleDownPosition1Landscape;
					doubleDownButton.transform.localScale = doubleDownScaleLandscape;
				}
			}
			else
			{
				Debug.Log ( name + "========================> HANDPOSITION 1 PORTRAIT" );
				if(transform != null)
					transform.localPosition = HandPosition1Portrait;
				
				if(doubleDownButton != null)
				{
					doubleDownButton.transform.localPosition = doubleDownPosition1Portrait;
					doubleDownButton.transform.localScale = doubleDownScalePortrait;
				}
			}
			cardPos = trueFalse;
		}
		else // This is the right hand (the one that doesnt move)
		{
			if(UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape)
			{
				if(transform != null)
					transform.localPosition = HandPosition2Landscape;
				
				if(doubleDownButton != null)
				{
					doubleDownButton.transform.localPosition = doubleDownPosition2Landscape;
					doubleDownButton.transform.localScale = doubleDownScaleLandscape;
				}
			}
			else
			{
				Debug.Log ( name + "========================> HANDPOSITION 2 PORTRAIT" );
				if(transform != null)
					transform.localPosition = HandPosition2Portrait;
				
				if(doubleDownButton != null)
				{
					doubleDownButton.transform.localPosition = doubleDownPosition2Portrait;
					doubleDownButton.transform.localScale = doubleDownScalePortrait;
				}
			}
			cardPos = trueFalse;
		}
		
	}
	
	public void ClearHand()
	{
		// Cleanup runs only for a non-empty hand, but isSplit is cleared in every case.
		if(handCards.Count > 0)
		{
			for(int x = 0; x < handCards.Count; x++)
			{
				Destroy (handCards[x]);
			}
			previousCard = null;
			currentCard = null;
			
			handCards.Clear();
			ShowSayBox(false);
			
			ToggleMoveHand(false);
		}
		isSplit = false;
	}
	
	public void SetHandScore( int score )
	{
		// The score label stays hidden while the blackjack icon is shown, though its text is still
		// updated.
		handScore.gameObject.SetActive( isBlackJack ? false : true );
		handScore.text = score.ToString();
	}
	
	private void ShowSayBox( bool trueFalse )
	{
		NGUITools.SetActive( sayBox, trueFalse );
	}
	
	public void ShowNeutral()
	{
		// Rewinds and stops the tween instead of playing it, leaving a blank blue banner.
		ShowBlackJack( false );
		winLose.text = string.Empty;
		
		if( winLoseAnimation != null )
		{
			if ( winLostRect != null )
			{
				winLostRect.spriteName = "bluerect";
			}
			winLoseAnimation.enabled = false;
			winLoseAnimation.Reset();
		}

		redBG.SetActive( false );
		greenBG.SetActive( false );
		blueBG.SetActive( true );
		yellowBG.SetActive( false );
		
		ShowSayBox( true );
	}
	
	public void ShowLose()
	{
		// Win, lose and push leave the blackjack icon as it is, unlike ShowNeutral and ShowBust,
		// which clear it.
		winLose.text = Localization.Localize( "LOSE" );
		
		if( winLoseAnimation != null )
		{
			if ( winLostRect != null )
			{
				winLostRect.spriteName = "redrect";
			}
			winLoseAnimation.enabled = true;
			winLoseAnimation.Play(true);
		}

		redBG.SetActive( true );
		greenBG.SetActive( false );
		blueBG.SetActive( false );
		yellowBG.SetActive( false );
				
		ShowSayBox( true );
	}
	
	public void ShowWin()
	{
		winLose.text = Localization.Localize( "WIN" );
		
		if( winLoseAnimation != null )
		{
			if ( winLostRect != null )
			{
				winLostRect.spriteName = "greenrect";
			}
			winLoseAnimation.enabled = true;
			winLoseAnimation.Play(true);
		}

		redBG.SetActive( false );
		greenBG.SetActive( true );
		blueBG.SetActive( false );
		yellowBG.SetActive( false );
			
		ShowSayBox( true );
	}
	
	public void ShowBlackJack( bool trueFalse )
	{
		blackjackIcon.SetActive( trueFalse );	
		isBlackJack = trueFalse;
		handScore.gameObject.SetActive( isBlackJack ? false : true );
	}
	
	public void ShowBust()
	{
		ShowBlackJack( false );
		winLose.text = Localization.Localize( "BUST" );
		
		if( winLoseAnimation != null )
		{
			if ( winLostRect != null )
			{
				winLostRect.spriteName = "redrect";
			}
			winLoseAnimation.enabled = true;
			winLoseAnimation.Play(true);
		}

		redBG.SetActive( true );
		greenBG.SetActive( false );
		blueBG.SetActive( false );
		yellowBG.SetActive( false );
		
		ShowSayBox( true );
	}
	
	public void ShowPush()
	{
		winLose.text = Localization.Localize( "PUSH" );
		
		if( winLoseAnimation != null )
		{
			if ( winLostRect != null )
			{
				winLostRect.spriteName = "yellowrect";
			}
			winLoseAnimation.enabled = true;
			winLoseAnimation.Play(true);
		}

		redBG.SetActive( false );
		greenBG.SetActive( false );
		blueBG.SetActive( false );
		yellowBG.SetActive( true );
		
		ShowSayBox( true );
	}
	
	public void ShowHighlight(bool trueFalse)
	{
		// Plays the card group tween forward to highlight and backward to unhighlight;
		// repositioning happens only in landscape. A split hand moves to position 2 when
		// highlighted and back to 1 otherwise. An unsplit hand with no otherHand does the reverse,
		// and an unsplit hand paired with another stays put.
		if( ( cardGrpTS != null ) )
		{
			cardGrpTS.enabled = true;
			cardGrpTS.Play(trueFalse);
			
			/*
			 * Set the dd and highlight title in the appropriate place anytime the cards get highlighted
			 * */
			if(UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape)
			{
				if( isSplit )
				{
					if(trueFalse)
					{
						gameObject.transform.localPosition = HandPosition2Landscape;
						if(doubleDownButton != null) { doubleDownButton.transform.localPosition = doubleDownPosition2Landscape; doubleDownButton.transform.localScale = doubleDownScaleLandscape; }
					}
					else
					{
						gameObject.transform.localPosition = HandPosition1Landscape;
						if(doubleDownButton != null) { doubleDownButton.transform.localPosition = doubleDownPosition1Landscape; doubleDownButton.transform.localScale = doubleDownScaleLandscape; }
					}
				}
				else
				{
					if( otherHand == null )
					{
						if(trueFalse)
						{
							gameObject.transform.localPosition = HandPosition1Landscape;
							if(doubleDownButton != null) { doubleDownButton.transform.localPosition = doubleDownPosition1Landscape; doubleDownButton.transform.localScale = doubleDownScaleLandscape; }
						}
						else
						{
							gameObject.transform.localPosition = HandPosition2Landscape;
							if(doubleDownButton != null) { doubleDownButton.transform.localPosition = doubleDownPosition2Landscape; doubleDownButton.transform.localScale = doubleDownScaleLandscape; }
						}
					}
				}
			}
		}
	}
	
	void UpdateCardPosition( GameObject playingCard )
	{
		playingCard.transform.position = spawnLocation.transform.position;
		if(!playingCard.activeSelf)
		{
			playingCard.SetActive(true);
		}
		
		// The first card takes the hand's own world position. Each later card is placed xDistance
		// and zDistance past the previous card's local position with its rotation reset; with the
		// defaults, a previous card at (20,0,20) gives (40,0,40).
		if(previousCard == null)
		{
			playingCard.transform.position = transform.position;
		}
		else
		{
			Vector3 temp = new Vector3( previousCard.transform.localPosition.x + xDistance, previousCard.transform.localPosition.y, previousCard.transform.localPosition.z + zDistance );
			playingCard.transform.localPosition = temp;
			playingCard.transform.localRotation = Quaternion.identity;	
		}
	}
}
