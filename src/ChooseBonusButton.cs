/*
 * Holds one choice on the bonus pick screen. Each time it is enabled, it hides its result label,
 * shows the button, moves the fall animation back to fallFrom and centers the result root.
 */
using UnityEngine;

public class ChooseBonusButton : MonoBehaviour 
{
	public UIButton button;
	public UILabel resultLabel;
	public Transform resultRoot;

	Vector3 resultRootOriginalPos;
	
	public Transform fallAnimationTween;
	
	public Transform fallFrom;
	public Transform fallTo;

	void Awake()
	{
		resultRootOriginalPos = resultRoot.localPosition;
	}
	
	void OnEnable()
	{
		NGUITools.SetActive(resultLabel.gameObject, false);
		NGUITools.SetActive(button.gameObject, true);
		
		fallAnimationTween.transform.position = fallFrom.position;
		fallAnimationTween.transform.rotation = fallFrom.rotation;

		resultLabel.alpha = 1.0f;
		resultRoot.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Restores the local position captured in Awake, unlike the zero position that OnEnable sets.
	/// </summary>
	public void ResetPosition()
	{
		resultRoot.localPosition = resultRootOriginalPos;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
