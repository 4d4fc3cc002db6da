/*
 * Controls one win box over a reel cell and a copy of the cell's symbol drawn on top of it during
 * win presentation. CreateTopSymbol must run before Start. It records the cell, spawns the top
 * symbol under WinBoxes, finds its particle systems and spawns the box effect, all of which
 * SetupReelPos relies on. ActivateTopSymbol shows the top symbol and hides the strip symbol
 * beneath it, and ConnectLineToWinBox lists the lines through the cell. Each line-colour
 * notification then lights the box, effect and symbol while one of its lines is flashing and dims
 * them otherwise, until Hide resets everything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WinBoxHighlighter : MonoBehaviour
{
	[SerializeField]
	[Tooltip("Alpha value to use when not lit, 0 makes it invisible")]
	private float unlitAlpha = 0.5f;
	private int reelPosX;
	private int reelPosY;
	private bool showing = false;
	private string lastItem = String.Empty;
	
	private ReelSymbol topSymbolSprite;	
	
	private TweenScale topSymbolTweener;	
	private AnimatedSwapReelSymbol swapReelSymbol;
	private ParticleSystem specialParticles;
	private ParticleSystem specialParticlesBurst;
	
	/// <summary>
	/// Line numbers passing through this box, compared against the currently flashing line; Hide
	/// clears them.
	/// </summary>
	private List<int> lineConnections = new List<int>();
	/// <summary>
	/// Starts as transparent black, so the first real line colour normally counts as a change.
	/// </summary>
	private Color color = new Color(0f, 0f, 0f, 0f);
	
	[SerializeField]
	[Tooltip("The effect prefab to be shown on a win")]
	private GameObject boxEffectPrefab;
	private WinBoxParticleEffect winBoxParticleEffect;
	   
	[HideInInspector]
	public Transform flyFromPos;
	
	private SymbolPositions2D symbolsPos2D;
	
	public bool locked;
	
	void Awake()
	{
		symbolsPos2D = (SymbolPositions2D)GameObject.FindObjectOfType(typeof(SymbolPositions2D));
		NotificationCenter.DefaultCenter.AddObserver(this, "OnWinningLineColorChange");
	}
	
	void Start () 
	{	   	
		SetupReelPos();
	}
	
	void SetupReelPos()
	{
		if(this.gameObject == null)
		{
			Debug.LogError("gameObject is null wtf??");
		}
		
		if(topSymbolSprite == null || topSymbolSprite.gameObject == null)
		{
			Debug.LogError("topSymbol is null!?", this.gameObject);			
		}		
		
		topSymbolTweener = topSymbolSprite.gameObject.GetComponent(typeof(TweenScale)) as TweenScale;
		if(topSymbolTweener == null)
		{
			Debug.LogError ("Could not find topSymbolTweener");
		}
		// The scale tween starts from the configured burst size.
		topSymbolTweener.from = Vector3.one * ReelsManager.Instance.reelDisplayConfig.highlightBurstScale;
		
		if(symbolsPos2D != null)
		{
			// When SymbolPositions2D exists, flyFromPos is the transform it reports for this box's
			// cell.
			flyFromPos = symbolsPos2D.GetSymbolPosition(reelPosX, reelPosY);
		}
	}
	
	void SpawnBoxEffect()
	{
		// The effect is parented under the shared win box root and placed at this box in world
		// space. It is then flattened to local z 0 and given this box's x and y scale.
		GameObject boxEffect = NGUITools.AddChild(WinBoxes.Instance.winBoxesRoot.gameObject, boxEffectPrefab);
		boxEffect.transform.position = this.transform.position;
		boxEffect.transform.localPosition = new Vector3(boxEffect.transform.localPosition.x, boxEffect.transform.localPosition.y, 0);
		boxEffect.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y, 1);
		
		winBoxParticleEffect = boxEffect.GetComponentInChildren<WinBoxParticleEffect>();
		if(winBoxParticleEffect == null)
		{
			Debug.LogError("Did not initialize/find the particlePathTween effect", boxEffect.gameObject);
		}
		
		if(winBoxParticleEffect)
		{
			// The effect stays hidden until UpdateColors lights this box.
			winBoxParticleEffect.gameObject.SetActive(false);
		}
	}
	
	public void ConnectLineToWinBox(int line)
	{
		lineConnections.Add(line);
	}
	   
	public void ActivateTopSymbol(string item, bool playStartEffect, int reel, int pos, bool playFullEffect)
	{
		NGUITools.SetActive(topSymbolSprite.gameObject, true);
		
		if(playStartEffect)
		{
			// Start effect: enlarge the symbol, restart the scale tween from its beginning, and
			// set the sprite.
			topSymbolSprite.transform.localScale = new Vector3(1.22f, 1.22f, 1f);
			topSymbolTweener.Reset();		
			topSymbolTweener.Play(true);		
			
			SetTopSprite(item);
	        // Non-line symbols loop their main particles; line symbols play one burst, or the main
	        // system once when no burst exists.
	        if (!MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.IsLineSymbol(item))
	        {
	            specialParticles.loop = true;
	            specialParticles.Play();
	            if(specialParticlesBurst != null)
	          	    specialParticlesBurst.Play();
	        }
	        else
	        {
	   			specialParticles.loop = false;
	            if (specialParticlesBurst != null)
	                specialParticlesBurst.Play();
	            else
	                specialParticles.Play();
	        }
		    // Remembered so UpdateColors can show the same symbol again without being given the
		    // item.
		    lastItem = item;
		}
		else
		{
			// Without the start effect, all particles are stopped and the symbol is shown still.
			if(specialParticlesBurst != null)
		    	specialParticlesBurst.Stop();
		    specialParticles.Stop();
		}
	    // Only on the FiveStar machine does a free-spin symbol with the full effect animate into a
	    // wild.
	    if(playFullEffect && item == SlotMachine.SYMBOL_FREESPIN && MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.FiveStar)
	    {
	        swapReelSymbol.Play(SlotMachine.SYMBOL_WILD);
	    }
	    showing = true;
	    // The strip symbol at the given reel and position is hidden so only the top symbol shows.
	    ReelsManager.Instance.reels[reel].reel2DSymbolStrips[0].HideSymbol(pos);
	}
	
	public void DisableTopSymbol()
	{
	    // Restores the cell stored by CreateTopSymbol, which may differ from the reel and position
	    // passed to ActivateTopSymbol.
	    ReelsManager.Instance.reels[reelPosX].reel2DSymbolStrips[0].ShowSymbol(reelPosY);
		NGUITools.SetActive(topSymbolSprite.gameObject, false);
	}
	
	private void SetTopSprite(string spriteName)
	{
		topSymbolSprite.SetSprite(spriteName);		
		topSymbolSprite.transform.localScale = topSymbolSprite.transform.localScale * ReelsManager.Instance.reelDisplayConfig.symbolScale;
	}
	
	public void CreateTopSymbol(int posX, int posY)
	{
		reelPosX = posX;
		reelPosY = posY;

		GameObject topSymbolGO = NGUITools.AddChild(WinBoxes.Instance.topSymbolRoot.gameObject, WinBoxes.Instance.topSymbolPrefab.gameObject);
        topSymbolSprite = topSymbolGO.GetComponent<ReelSymbol>();
        topSymbolSprite.transform.position = new Vector3(transform.position.x, transform.position.y, WinBoxes.Instance.topSymbolRoot.position.z);
	    InitializeTopSymbol();
	}

	private void InitializeTopSymbol()
	{
		NGUITools.SetActive(topSymbolSprite.gameObject, false);
		topSymbolSprite = topSymbolSprite.gameObject.GetComponent<ReelSymbol>();
		if(!topSymbolSprite)
		{
			Debug.LogError("could not find ReelSymbol attached to winboxhighlighter " + gameObject.name, this.gameObject);
		}
		else
		{
			// Raising depth by one draws the top symbol over sprites that share its original
			// depth.
			topSymbolSprite.sprite.depth = topSymbolSprite.sprite.depth+1;	
		}
		
		// Requires a child named Particle System; Particle Burst is optional and stays null when
		// absent.
		specialParticles = topSymbolSprite.transform.FindChild("Particle System").GetComponent(typeof(ParticleSystem)) as ParticleSystem;
		if(!specialParticles)
		{
			Debug.LogError("could not find 'specialParticles' for winboxhighlighter");
		}
		
		Transform burstTransform = topSymbolSprite.transform.FindChild("Particle Burst");
		specialParticlesBurst = burstTransform != null ? burstTransform.GetComponent(typeof(ParticleSystem)) as ParticleSystem : null;
		
		swapReelSymbol = topSymbolSprite.GetComponent<AnimatedSwapReelSymbol>();
		if(!swapReelSymbol)
		{
			Debug.LogWarning("could not find 'animatedReelSymbol' for winboxhighlighter");
		}
		else
		{
			swapReelSymbol.SetupReelPos(reelPosX, reelPosY, true);
		}			
		
		SpawnBoxEffect();
	}
	
	public void OnWinningLineColorChange(Notification notification)
	{
		UpdateColors();
	}
	
	public void UpdateColors()
	{		
		// Nothing happens until this box is showing and has at least one line.
		if(lineConnections.Count > 0 && showing)
		{
			if(lineConnections.Contains(LinesManager.Instance.GetCurrentFlashingLine()))
			{
				// Compared with the stored colour so a repeated notification for the same line
				// does not restart the effects.
				if(color != LinesManager.Instance.GetLineColor(LinesManager.Instance.GetCurrentFlashingLine()))
				{
					color = LinesManager.Instance.GetLineColor(LinesManager.Instance.GetCurrentFlashingLine());
					// BlazingSevens boxes keep their colour; only the effect and symbol change.
					if(LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.BlazingSevens)
						TweenColor.Begin(gameObject, 0.25f, color);					
					
				    winBoxParticleEffect.gameObject.SetActive(true);
				    // Passing false for the start effect re-shows lastItem with its particles
				    // stopped.
				    ActivateTopSymbol(lastItem, false, reelPosX, reelPosY, false);
				}
			}
			else
			{
				// Writing the dimmed alpha into color also makes the next flash of the same line
				// differ. For example, a line colour (1,0,0,1) dimmed to (1,0,0,0.5) lights again
				// when that line returns.
				color.a = unlitAlpha;
				if(LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.BlazingSevens)
					TweenColor.Begin(gameObject, 0f, new Color(color.r, color.g, color.b, unlitAlpha));
				
			    winBoxParticleEffect.gameObject.SetActive(false);
			    DisableTopSymbol();
			}
		}
	}
	
	public void ShowReelSymbolValue(decimal value)
	{
		topSymbolSprite.ShowValue(value);
	}	
	
	public void Hide()
	{
		UISprite boxSprite = gameObject.GetComponent(typeof(UISprite)) as UISprite;
		// Tweens toward transparent white and resets the tween; the sprite alpha is then set to 0
		// directly.
		TweenColor tween = TweenColor.Begin(gameObject, 0.01f, new Color(1f, 1f, 1f, 0f));
		if(tween)
			tween.Reset();
		boxSprite.alpha = 0;
		
		if(winBoxParticleEffect != null)
		{
			winBoxParticleEffect.gameObject.SetActive(false);
		}
		// With showing false, UpdateColors ignores notifications until ActivateTopSymbol runs
		// again.
		showing = false;
		
		lineConnections.Clear();
	}
}
