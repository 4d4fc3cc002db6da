/*
 * Two-state feedback window: enabling resets to the prompt view. Either answer records that
 * feedback was prompted; yes swaps to a thank-you view, and no closes the window.
 */
using UnityEngine;

public class VipFeedbackPopup : MonoBehaviour
{
	[SerializeField]
	GameObject feedbackPrompt;
	[SerializeField]
	GameObject thankYouPrompt;

	private void OnEnable()
	{
		NGUITools.SetActive(feedbackPrompt, true);
		NGUITools.SetActive(thankYouPrompt, false);
	}

	private void noFeedback()
	{
		VipRecognitionFeedback.HasPromptedFeedback = true;
		NGUITools.SetActive(gameObject, false);
	}

	private void yesFeedback()
	{
		VipRecognitionFeedback.HasPromptedFeedback = true;
		NGUITools.SetActive(thankYouPrompt, true);
		NGUITools.SetActive(feedbackPrompt, false);
	}
}
