/*
 * Shows one playing card encoded as a single int. Setting card works out face value and suit, then
 * updates both corner labels, their colors, and the corner and center sprites. blackjackScore maps
 * the face value to points, and two setters show or hide the back and front objects.
 */
using UnityEngine;
using com.ether.extension;

public class PlayingCard : MonoBehaviour {
	
	public static int NUM_FACE_VALUES = 13;
	public static string[] FACE_VALUE_LABELS = new string[] { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
	public static int[] BLACKJACK_SCORES = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 10, 10, 10 };
	
	public static int NUM_SUITS = 4;
	public static Color[] SUIT_COLORS  = new Color[] { Color.red, Color.black, Color.red, Color.black };
	public static string[] SUIT_SPRITES = new string[] { "diamond", "club", "heart", "spade" };
	
	public int faceValue { get; protected set; }
	public int suit { get; protected set; }
	
	public UILabel faceValueLabelTop;
	public UILabel faceValueLabelBottom;
	
	public UISprite suitSpriteTop;
	public UISprite suitSpriteBottom;
	public UISprite suitSpriteCenter;
	
	private int _card;
	
	public int card { 
		get {
			return _card;
		} set {
			_card = value;
			// Face is value mod 13 and suit is value div 13 mod 4; e.g. 27 gives face 1 ("2") and
			// suit 2 (heart, red). Values from 52 upward wrap onto the same suits.
			faceValue = value % NUM_FACE_VALUES;
			suit = (value / NUM_FACE_VALUES) % NUM_SUITS;
			
			faceValueLabelBottom.text = FACE_VALUE_LABELS[faceValue];
			
			string suitMod = "";
			switch (suit) {
			case 0:
			case 2:
				suitMod = "red_" + FACE_VALUE_LABELS[faceValue];
				break;
			case 1:
			case 3:
				suitMod = "black_" + FACE_VALUE_LABELS[faceValue];
				break;
			}
			
			faceValueLabelTop.text = FACE_VALUE_LABELS[faceValue];
			faceValueLabelBottom.color = faceValueLabelTop.color = SUIT_COLORS[suit];
			suitSpriteBottom.spriteName = suitSpriteTop.spriteName = SUIT_SPRITES[suit];
			var centerSpriteName = SUIT_SPRITES[suit];
			// Faces 10 to 12 (J, Q, K) use a face-card center sprite such as king_spade; every
			// other face uses the plain suit sprite.
			switch (faceValue){
			case 10:
				centerSpriteName = "jack_" + SUIT_SPRITES[suit];
				break;
			case 11:
				centerSpriteName = "queen_" + SUIT_SPRITES[suit];
				break;
			case 12:
				centerSpriteName = "king_" + SUIT_SPRITES[suit];
				break;
			}
			suitSpriteCenter.spriteName = centerSpriteName;
		}
	}
	
	public int blackjackScore {
		get {
			// Ace scores 1 and J, Q, K score 10; the table holds no second ace value.
			return BLACKJACK_SCORES[faceValue];
		}
	}
	
	public GameObject cardBackSprite;
	public GameObject cardFrontprite;
	
	public bool showCardBack {
		set {
			cardBackSprite.SetActive(value);
		}
	}

	public bool showCardFront {
		set {
			cardFrontprite.SetActive(value);
		}
	}
}
