/*
 * Checks the side bet label on every frame-th Update. While the label reads NONE, it plays the
 * button shine animation; otherwise it stops the animation and rewinds it with the texture offset
 * reset.
 */
using UnityEngine;

public class SideBetShine : MonoBehaviour {
	
	public GameObject buttonShine;
	public UILabel sideBetAmount;
	public int frame;
	int frameSkipper;
	int valor;
	int previousValue = -1;
	
	void OnEnable()
	{
		AnimationReset();
	}
	
	void Update()
	{
		frameSkipper++;
		
		// frame must be non-zero, because a zero modulo throws DivideByZeroException.
		if(frameSkipper%frame == 0)
		{
			if(buttonShine != null)
				CheckString();
		}
	}
	
	void CheckString()
	{
		if(sideBetAmount.text == "NONE")
			ShowShine(true);
		else
			ShowShine(false);
	}
	
	void ShowShine(bool show)
	{
		if(show)
		{
			buttonShine.animation.Play();
		}
		else
		{
			buttonShine.animation.Stop();
			AnimationReset();
		}
	}
	
	void AnimationReset()
	{
		buttonShine.renderer.material.mainTextureOffset = new Vector2(1,0);
		buttonShine.animation.Rewind();
		buttonShine.animation.Stop();
	}
}
