/*
 * Reveals an expanding symbol by opening its panel's clip window while a TweenPosition moves it
 * up. OnEnable picks start values for desiredIndex from two three-entry tables and starts a GoKit
 * tween of animDelta from 0 to 1, whose update callback interpolates the panel clip's y and
 * softness.
 */
using UnityEngine;

public class FullSymbolGrowEffect : MonoBehaviour {

	public float duration = 1;

	public float tweenStartValue = -40;
	public float clipStartValue = -0.48f;

	public float animatiionHeight = 300;

	public Vector3 individualWildScale = new Vector3 (200,200,1);
	public Vector3 expandingFullBodyScale = new Vector3 (200,600,1);

	/// <summary>
	/// Start tables indexed by desiredIndex, so only 0, 1 or 2 are valid.
	/// </summary>
	private float[] tweenSpritePosition = new float[3]{300,100,-100};
	private float[] tweenClipPosition = new float[3]{0.48f,0.01f,-0.48f};

	public UIPanel targetPanel;
	public TweenPosition targetTweenPos;
	public GoEaseType easeType;
	public int desiredIndex;
	public UISprite[] wildSprites;
	public GameObject energyBG;

	private GoTweenConfig animationConfig;

	public float animDelta{get;set;}

	#region Callers

	void OnEnable(){
		ShowFullySymbol (desiredIndex);
	}

	/// <summary>
	/// Activating an already active panel does nothing; activating also shows the energy
	/// background, while deactivating leaves it as it is.
	/// </summary>
	public void Activate(bool isActive){
		if(isActive && targetPanel.gameObject.activeSelf){
			return;
		}

		if(isActive){
			SetActiveEnergyBG(true);
		}

		NGUITools.SetActive (targetPanel.gameObject, isActive);
	}

	public void SetActiveEnergyBG(bool isActive){
		NGUITools.SetActive (energyBG, isActive);
	}
	#endregion
	#region Implmentors

	void ShowFullySymbol(int index){
		clipStartValue = tweenClipPosition [index];
		tweenStartValue = tweenSpritePosition [index];

		DoAnimation ();
	}

	void DoAnimation(){
		animDelta = 0;
		
		// The config is built once and reused; its update callback reads the current animDelta
		// each frame.
		if(animationConfig == null){
			animationConfig = new GoTweenConfig ()
				.floatProp ("animDelta", 1, false)
				.setEaseType(easeType)
				.onUpdate(animUpdate => { OnUpdateAnimate(animDelta); });
		}
		
		targetTweenPos.duration = duration;
		targetTweenPos.from.y = tweenStartValue;
		targetTweenPos.to.y = animatiionHeight;

		Go.to (this, duration, animationConfig);
	}

	void OnUpdateAnimate(float t){
		// Example: with clipStartValue -0.48 at t 0.5, the clip y is -0.24 and the softness 1.11.
		float activeClipRange = Mathf.Lerp (clipStartValue, 0f, t);
		float softness = Mathf.Lerp (0.64f, 1.58f, t);
		
		Vector4 clipPos = targetPanel.clipRange;
		clipPos.y = activeClipRange;
		clipPos.w = softness;
		targetPanel.clipRange = clipPos;
	}

	public void DetectAvailableSprite(){
		for(int i = 0; i < wildSprites.Length; i++){
			// When the first sprite's atlas has "wi_ex", only the first sprite is shown with that
			// name at the full-body scale. Otherwise every sprite shows "wi" at the individual
			// scale.
			if(wildSprites [0].atlas.GetListOfSprites().Contains("wi_ex")){
				if(i == 0){
					wildSprites[0].spriteName = "wi_ex";
					NGUITools.SetActive(wildSprites [0].gameObject, true);
					wildSprites [0].transform.localScale = expandingFullBodyScale;
				}else{
					NGUITools.SetActive(wildSprites [i].gameObject, false);
				}
			}else{
				wildSprites[i].spriteName = "wi";
				NGUITools.SetActive(wildSprites [i].gameObject, true);
				wildSprites [i].transform.localScale = individualWildScale;
			}
		}
	}
	#endregion
}
