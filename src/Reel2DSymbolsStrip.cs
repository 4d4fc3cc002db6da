/*
 * Builds and drives one reel's column of symbol objects in two NGUI panels: symbols go on the
 * foreground panel and optional background tiles go on the background panel. Awake caches the
 * engine and colour set, and it must run before Init, which creates numberOfRows + 2 evenly spaced
 * symbols so there is one hidden peripheral slot above and one below the visible rows. Callers
 * then address visible rows by position 0 to rows-1, and the position-based methods add 1 to skip
 * the top peripheral slot. SetSymbol assigns a sprite, a draw depth and a background tile to a
 * slot, while SwapSymbol, HideSymbol and ShowSymbol change a slot already in place.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class Reel2DSymbolsStrip : MonoBehaviour
{
	/// <summary>
	/// Holds numberOfRows + 2 entries; index 0 and the last index are the peripheral slots outside
	/// the visible rows.
	/// </summary>
	private ReelSymbol[] symbols;
	private UISprite[] symbolBackgrounds;
	/// <summary>
	/// An entry is null when the symbol prefab has no AnimatedSwapReelSymbol, and SwapSymbol checks
	/// for that before playing.
	/// </summary>
	private AnimatedSwapReelSymbol[] symbolAnimatedSwap;
	
	// the panel that renders our symbols
	[HideInInspector]
	public UIPanel panel;
	public UIPanel FGPanel;
	public UIPanel BGPanel;
	
	[HideInInspector]
	public Reel reel;
	
	/// <summary>
	/// Stays null when no SymbolColorSet exists in the scene, and then SetSymbol leaves the tile
	/// colours unchanged.
	/// </summary>
	private SymbolColorSet symbolColorSet;
	
	private SlotsEngine slotsEngine;
	
	public void Awake()
	{
		symbolColorSet = FindObjectOfType(typeof(SymbolColorSet)) as SymbolColorSet;
		panel = GetComponent<UIPanel>();
		slotsEngine = SlotsEngine.Instance;
	}
	
	public void Init(Reel parentReel)
	{
		reel = parentReel;
		
		float symbolScale = ReelsManager.Instance.reelDisplayConfig.symbolScale;
		float symbolSpacingY = ReelsManager.Instance.reelDisplayConfig.symbolSpacing * ReelsManager.Instance.reelDisplayConfig.symbolAspectRatio;
		
		// For a 3-row machine this makes 5 slots: rows 1 to 3 are visible and 0 and 4 are
		// peripheral.
		symbols = new ReelSymbol[slotsEngine.machine.numberOfRows + 2];
		symbolBackgrounds = new UISprite[slotsEngine.machine.numberOfRows + 2];
		symbolAnimatedSwap = new AnimatedSwapReelSymbol[slotsEngine.machine.numberOfRows + 2];
		
		for (int rowIndex = 0; rowIndex < symbols.Length; rowIndex++)
		{
			GameObject symbolObject = NGUITools.AddChild(FGPanel.gameObject, ReelsManager.Instance.reelSymbolPrefab.gameObject);
			symbols[rowIndex] = symbolObject.GetComponent<ReelSymbol>();
			
			if (!symbols[rowIndex])
			{
				Debug.LogError("Reel2DSymbolsStrip - could not get ReelSymbol on symbol " + symbolObject.name + ". Reel: " + gameObject.name);
			}
			
			// Centres the strip on zero: with 5 slots the midpoint is (5-1)/2 = 2, so indices 0..4
			// give -2..2, and the negated spacing on the next line puts index 0 at the top.
			float relativePosition = rowIndex - ((symbols.Length - 1) / 2.0f);
			if (reel == null)
			{
				Debug.LogError("reel is null", gameObject);
			}
			symbols[rowIndex].transform.localPosition = new Vector3(0, -symbolSpacingY * relativePosition, 0) + reel.foregroundOffset;
			// Records the rest position that ResetPosition and the fall tweens in ReelSymbol
			// return to.
			symbols[rowIndex].SetOriginalPosition();
			
			// Background tiles exist only when the prefab is set, so every later method that
			// touches symbolBackgrounds checks the same prefab first.
			if (ReelsManager.Instance.backgroundTilePrefab)
			{
				symbolObject = NGUITools.AddChild(BGPanel.gameObject, ReelsManager.Instance.backgroundTilePrefab);
				symbolBackgrounds[rowIndex] = symbolObject.GetComponent<UISprite>();
			
				if (!symbolBackgrounds[rowIndex])
				{
					Debug.LogError("Reel2DSymbolsStrip - could not get UI sprite on symbol BACKGROUND " + symbols[rowIndex].name + ". Reel: " + gameObject.name);
				}
				
				symbolBackgrounds[rowIndex].transform.localPosition = new Vector3(0, -symbolSpacingY * relativePosition, 0) + reel.backgroundOffset;
				symbolBackgrounds[rowIndex].name = "s-BG" + rowIndex;
				// Depth 0 keeps the tiles beneath the symbol sprites, which get depth 5 or more in
				// SetSymbol.
				symbolBackgrounds[rowIndex].depth = 0;
			}
			
			symbolAnimatedSwap[rowIndex] = symbols[rowIndex].GetComponent<AnimatedSwapReelSymbol>();
		}
	}
	
	/// <summary>
	/// Takes a raw array index that includes the peripheral slots, unlike the position-based
	/// methods below.
	/// </summary>
	public ReelSymbol GetSymbolByIndex(int index)
	{
		return symbols[index];
	}
	
	public void SetSymbol(string spriteName, int position)
	{
		int symbolIndex = position + 1; // offset for peripherial while putting symbols on positions
		
		gameObject.transform.localPosition = Vector3.zero; // avoid problems with changes in design should the symbol strip be move such as in the three wheel game
		symbols[symbolIndex].gameObject.name = "s" + symbolIndex + "_" + spriteName;
		
		int depth;
		// Line symbols get depth index+5 and other symbols get index+10, so non-line symbols draw
		// above them; position 0 maps to index 1, giving depth 6 or 11.
		if (slotsEngine.machine.IsLineSymbol(spriteName))
		{
			depth = symbolIndex + 5;
		}
		else
		{
			depth = symbolIndex + 10;
		}
		symbols[symbolIndex].SetSprite(spriteName, depth);
		
		if (ReelsManager.Instance.backgroundTilePrefab)
		{
			// Restores the tile scale to the prefab's scale on each assignment.
			symbolBackgrounds[symbolIndex].transform.localScale = ReelsManager.Instance.backgroundTilePrefab.transform.localScale;
			
			// Links the tile so the symbol's fall animations can drag it along through
			// ConstrainBackground.
			symbols[symbolIndex].SetBackground(symbolBackgrounds[symbolIndex].GetComponent<UISprite>());
			
			// SET COLOR
			if (symbolColorSet)
			{
				symbolBackgrounds[symbolIndex].color = symbolColorSet.GetColor(spriteName);
			}
		}
	}
	
	public void SetAlpha(float alpha)
	{
		// Covers every slot, the peripheral ones included.
		for (int i = 0; i < symbols.Length; i++)
		{
			symbols[i].SetAlpha(alpha);
		}
	}
	
	/// <summary>
	/// Tweens both panels to full opacity over 1.5 seconds and skips any panel that is not
	/// assigned.
	/// </summary>
	public void FadeIn()
	{
		if (BGPanel)
		{
			TweenAlpha.Begin(BGPanel.gameObject, 1.5f, 1);
		}
		
		if (FGPanel)
		{
			TweenAlpha.Begin(FGPanel.gameObject, 1.5f, 1);
		}
	}
	
	public void HideSymbol(int pos)
	{
		// Hiding and showing only happen when WinBoxes is configured to hide symbols during
		// highlighting; otherwise both calls do nothing.
		if (WinBoxes.Instance.hideBackgroundSymbolWhenHighlighting)
		{
			setSymbolActive(pos, false);
		}
	}
	
	public void ShowSymbol(int pos)
	{
		if (WinBoxes.Instance.hideBackgroundSymbolWhenHighlighting)
		{
			setSymbolActive(pos, true);
		}
	}
	
	public void SetPeripherierySymbolsVisible(bool state = true)
	{
		// Toggles the first and last slots, which are the peripheral ones above and below the
		// visible rows.
		NGUITools.SetActive(symbols[0].gameObject, state);
		NGUITools.SetActive(symbols[symbols.Length - 1].gameObject, state);
		
		if(ReelsManager.Instance.backgroundTilePrefab != null)
		{
			NGUITools.SetActive(symbolBackgrounds[0].gameObject, state);
			NGUITools.SetActive(symbolBackgrounds[symbolBackgrounds.Length - 1].gameObject, state);
		}
	}
	
	/// <summary>
	/// Takes a visible-row position and applies the same +1 peripheral offset that SetSymbol uses.
	/// </summary>
	private void setSymbolActive(int pos, bool state)
	{
		NGUITools.SetActive(symbols[pos + 1].gameObject, state); // offset for peripherial while setting symbol positions
	}
	
	public void SwapSymbol(int pos, string to, bool animated)
	{
		// A plain swap keeps the slot's current depth, because the one-argument SetSprite reuses
		// it.
		if (!animated)
		{
			symbols[pos + 1].SetSprite(to);
		}
		else if (symbolAnimatedSwap[pos + 1])
		{
			symbolAnimatedSwap[pos + 1].Play(to);
		}
	}
	
	/// <summary>
	/// Returns the internal array itself, so changes made by callers affect the strip.
	/// </summary>
	public ReelSymbol[] getSymbols()
	{
		return symbols;
	}
}
