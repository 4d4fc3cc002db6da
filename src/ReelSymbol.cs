/*
 * One reel symbol: its sprite, an optional rank frame, an optional value label, a clickable hitbox
 * and tumble animations. The strip places it, records its rest position with SetOriginalPosition
 * and links a background tile with SetBackground. FallFrom and FallAway tween the symbol away from
 * or back to that rest position, and every movement calls ConstrainBackground so the tile follows.
 * SetSprite shows a rank frame for the three most valuable line symbols.
 */
using System.Collections;
using UnityEngine;

public class ReelSymbol : MonoBehaviour
{
	public UISprite sprite;
	
	public ReelSymbolFrame reelSymbolFramePrefab;
	
	// activate hitbox
	public bool isHitboxActivated;
	public UISprite hitboxSprite;
	
	public BoxCollider hitboxCollider;
	
	// label for extra point smbol display
	public UILabel label;
	
	private ReelSymbolFrame reelSymbolFrame;
	private bool useSymbolRankFrames = false;
	
	private UISprite backgroundTile;
	/// <summary>
	/// The destination of the current fall tween.
	/// </summary>
	private Vector3 targetPosition;
	/// <summary>
	/// The rest position, captured by SetOriginalPosition; it stays at the zero vector until that
	/// call.
	/// </summary>
	private Vector3 originalPosition;
	
	public void Awake()
	{
		// The frame is created only in the game scene or when the display config asks for rank
		// frames, and it starts hidden until SetSprite shows it.
		if (reelSymbolFramePrefab)
		{
			// init frames if we are playing the scene game or the display config enables symbol rank frames
			if (SlotsLiteGame.currentScene == SlotsLiteGame.GameScenes.game || ReelsManager.Instance.reelDisplayConfig.useSymbolRankFrames)
			{
				GameObject symbolFrame = NGUITools.AddChild(gameObject, reelSymbolFramePrefab.gameObject);
				reelSymbolFrame = symbolFrame.GetComponent<ReelSymbolFrame>();
				NGUITools.SetActive(symbolFrame, false);
			}
		}
		
		// A hitbox enabled in the inspector is shown from the start; it needs hitboxSprite and
		// hitboxCollider to be assigned.
		if (isHitboxActivated)
		{
			NGUITools.SetActive(hitboxSprite.gameObject, true);
			NGUITools.SetActive(hitboxCollider.gameObject, true);
		}
	}
	
	/// <summary>
	/// Keeps the sprite's current depth.
	/// </summary>
	public void SetSprite(string spriteName)
	{
		SetSprite(spriteName, sprite.depth);
	}
	
	public void SetSprite(string spriteName, int depth)
	{
		sprite.spriteName = spriteName;
		sprite.depth = depth;
		sprite.MakePixelPerfect();
		if (SlotsLiteGame.currentScene == SlotsLiteGame.GameScenes.game)
		{
			// The symbol scale is applied after MakePixelPerfect so that it multiplies the
			// sprite's pixel-sized scale.
			sprite.transform.localScale = sprite.transform.localScale * ReelsManager.Instance.reelDisplayConfig.symbolScale;
		}
		
		if (reelSymbolFrame != null)
		{
			int symbolRank = GetSymbolRank(spriteName);
		
			// Only ranks 1 to 3 show a frame; the 99 returned for every other symbol hides it.
			if (symbolRank <= 3)
			{
				NGUITools.SetActive(reelSymbolFrame.gameObject, true); // show frame
				reelSymbolFrame.SetFrame(symbolRank);
			}
			else
			{
				NGUITools.SetActive(reelSymbolFrame.gameObject, false); // hide frame
			}
		}
		
		// Any value shown by ShowValue is hidden again whenever the sprite changes.
		if (label)
		{
			NGUITools.SetActive(label.gameObject, false);
		}
	}
	
	public void SetBackground(UISprite background)
	{
		backgroundTile = background;
	}
	
	public void SetAlpha(float alpha)
	{
		sprite.alpha = alpha;
	}
	
	/// <summary>
	/// Shows the label and formats the value through MetricSystem.ConvertCurrencyToMetric.
	/// </summary>
	public void ShowValue(decimal value)
	{
		NGUITools.SetActive(label.gameObject, true);
		label.text = MetricSystem.ConvertCurrencyToMetric(value, 2, 0, 2, 10);
	}
	
	/// <summary>
	/// Ranks a symbol by its place at the end of the machine's lineSymbols list: for the list
	/// a,b,c,d,e, e is 1, d is 2, c is 3 and the rest get 99; the list needs at least three
	/// entries.
	/// </summary>
	private int GetSymbolRank(string symbol)
	{
		if (symbol == SlotsEngine.Instance.machine.lineSymbols[SlotsEngine.Instance.machine.lineSymbols.Count - 1])
		{
			return 1; // top rank if it's the last item in the array
		}
		else if (symbol == SlotsEngine.Instance.machine.lineSymbols[SlotsEngine.Instance.machine.lineSymbols.Count - 2])
		{
			return 2; // second rank if it's the second last item in the array
		}
		else if (symbol == SlotsEngine.Instance.machine.lineSymbols[SlotsEngine.Instance.machine.lineSymbols.Count - 3])
		{
			return 3; // third rank if it's the third last item in the array
		}
		else
		{
			return 99; // dummy minor rank
		}
	}
	
	public void SetActiveSprite(bool isActive)
	{
		sprite.enabled = isActive;
	}
	
	public void BlinkSymbol()
	{
		StartCoroutine(BlinkSymbolIterate(2, 0.4f));
	}
	
	/// <summary>
	/// Stops every coroutine on this component, not only the blinking, and leaves the sprite
	/// visible.
	/// </summary>
	public void StopBlinkingSymbols()
	{
		StopAllCoroutines();
		SetActiveSprite(true);
	}
	
	/// <summary>
	/// Each iteration hides the sprite for delay seconds and shows it for delay seconds, then
	/// recurses with one fewer; BlinkSymbol's 2 iterations of 0.4 s take about 1.6 s.
	/// </summary>
	private IEnumerator BlinkSymbolIterate(int iterations, float delay)
	{
		if (iterations <= 0)
		{
			yield break;
		}
		
		SetActiveSprite(false);
		yield return new WaitForSeconds(delay);
		SetActiveSprite(true);
		yield return new WaitForSeconds(delay);
		
		// move to next iteration
		yield return StartCoroutine(BlinkSymbolIterate(iterations - 1, delay));
	}
	
	public void FallFrom(int row, float delay)
	{
		// The symbol lands on its rest position and then bounces.
		targetPosition = originalPosition;
		float symbolSpacingY = ReelsManager.Instance.reelDisplayConfig.symbolSpacing * 0.25f; // additional amount to let the symbol fall from
		// Starts row spacings plus a quarter spacing above rest: with spacing 100 and row 2 it
		// starts 225 units higher.
		transform.localPosition = new Vector3(originalPosition.x, originalPosition.y + (row * ReelsManager.Instance.reelDisplayConfig.symbolSpacing) + symbolSpacingY, originalPosition.z);
		ConstrainBackground();
		// The update callback keeps the background tile aligned at every step of the tween.
		GoTweenConfig tweenConfig = new GoTweenConfig().localPosition(targetPosition, false)
					.setEaseType(ReelsManager.Instance.AnimConfig.tumbleInTweenType)
					.onUpdate((AbstractGoTween moveUpdate) => {ConstrainBackground();})
					.setDelay(delay)
					.onComplete((AbstractGoTween moveDownSymbolComplete) => {Bounce();});
		Go.to(transform, ReelsManager.Instance.AnimConfig.tumbleInTime, tweenConfig);
	}
	
	public void FallAway(float delay)
	{
		float symbolSpacingY = ReelsManager.Instance.reelDisplayConfig.symbolSpacing * 0.25f; // additional amount to let the symbol fall from
		// The target is three spacings plus a quarter below rest, which is 325 units down with
		// spacing 100; no bounce follows.
		targetPosition = new Vector3(originalPosition.x, originalPosition.y - (3 * ReelsManager.Instance.reelDisplayConfig.symbolSpacing) - symbolSpacingY, originalPosition.z);
		ConstrainBackground();
		GoTweenConfig tweenConfig = new GoTweenConfig().localPosition(targetPosition, false)
					.setEaseType(ReelsManager.Instance.AnimConfig.tumbleOutTweenType)
					.onUpdate((AbstractGoTween moveUpdate) => {ConstrainBackground();})
					.setDelay(delay);
		Go.to(transform, ReelsManager.Instance.AnimConfig.tumbleOutTime, tweenConfig);
	}
	
	public void ResetPosition()
	{
		transform.localPosition = originalPosition;
		ConstrainBackground();
	}
	
	public void SetOriginalPosition()
	{
		originalPosition = transform.localPosition;
	}
	
	private void ConstrainBackground()
	{
		if (backgroundTile)
		{
			// Copies the symbol's world x and y onto the tile and keeps the tile's own z, so the
			// tile stays at its layer.
			backgroundTile.transform.position = new Vector3(transform.position.x, transform.position.y, backgroundTile.transform.position.z);
		}
	}
	
	private void Bounce()
	{
		// Kills any running tweens on this transform so the bounce starts cleanly from the rest
		// position.
		Go.killAllTweensWithTarget(gameObject.transform);
		ResetPosition();
		
		// The punch tween aims 20 units above rest with x and z set to 0.
		float offset = transform.localPosition.y + 20;
		GoTweenConfig goBounceConfig = new GoTweenConfig().localPosition(
			new Vector3(
				0,
				offset,
				0
			), false
		).setEaseType(GoEaseType.Punch);
		Go.to(transform, 0.32f, goBounceConfig);
		SlotsSounds.Instance.reels.tumbleStop.PlayNext("UI");
	}
	
	/*
		ACTIVATE HITBOX
	*/
	
	public void activateHitbox(bool isActivate)
	{
		isHitboxActivated = isActivate;
		NGUITools.SetActive(hitboxSprite.gameObject, isActivate);
		NGUITools.SetActive(hitboxCollider.gameObject, isActivate);
		// Sizes the collider to the sprite's current scale, so this should follow SetSprite.
		hitboxCollider.size = sprite.transform.localScale;
	}
	
	public void setHitboxSprite(string sprName)
	{
		hitboxSprite.spriteName = sprName;
		hitboxSprite.transform.localScale = sprite.transform.localScale;
		// One depth above the symbol, so the hitbox sprite draws over it.
		hitboxSprite.depth = sprite.depth + 1;
	}
	
	public void setupHitBoxButtonMessage(GameObject tgt, string functionName)
	{
		// Expects the hitbox collider object to carry a UIButtonMessage, which then sends
		// functionName to tgt.
		UIButtonMessage buttonMessage = hitboxCollider.gameObject.GetComponent<UIButtonMessage>();
		buttonMessage.target = tgt;
		buttonMessage.functionName = functionName;
	}
}
