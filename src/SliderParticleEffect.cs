using UnityEngine;

public class SliderParticleEffect : MonoBehaviour {
	public TweenAlpha energyOrbsAlpha;
	public TweenScale energyOrbsScale;
	public ParticleSystem energyOrbs;
	public TweenColor energyOrbsColor;
	
	// the explosion needs to be there for us to be able to tell when the outrolling explosion is no longer visible
	public Transform minVisiblePoint;
	
	
	public void Start() {
	}
	
	public void Update() {
	}
	
	// state is a bool, to turn it on and off
	// this function allows you to start the particle effect from another script
	public void StartEffect() {
		PowerUpSliderEffect(true);
	}
	
	public void StopEffect() {
		PowerUpSliderEffect(false);
	}

	public void PowerUpSliderEffect(bool trueFalse) {
		if (trueFalse == true) {
			this.energyOrbs.Play();
			if (this.energyOrbsScale) {
				this.energyOrbsScale.Reset();
				this.energyOrbsScale.Play(trueFalse);
			}
			if (this.energyOrbsAlpha) {
				this.energyOrbsAlpha.Reset();
				this.energyOrbsAlpha.Play(trueFalse);
			}
			if (this.energyOrbsColor) {
				this.energyOrbsColor.Reset();
				this.energyOrbsColor.Play(trueFalse);
			}
		} else {
			this.energyOrbs.Stop();
			if (this.energyOrbsScale) {
				this.energyOrbsScale.Play(trueFalse);
			}
			if (this.energyOrbsAlpha) {
				this.energyOrbsAlpha.Play(trueFalse);
			}
			if (this.energyOrbsColor) {
				this.energyOrbsColor.Play(trueFalse);
			}
		}
	}
	
	private bool isMinVisible() {
		if (this.minVisiblePoint == null) {
			return true;
		}
		if (this.minVisiblePoint.position.x < this.transform.position.x) {
			return true;
		}
		return false;
	}
}
