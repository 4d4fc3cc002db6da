using UnityEngine;

/// <summary>
/// The ways to earn credits without paying. SetContext tells the next showing why it opens; an
/// out-of-credits opening says so in its header.
/// </summary>
public class EarnMoreWindow : MonoBehaviour
{
	public enum Context
	{
		Default,
		OutOfCredits
	}

	private static Context context = Context.Default;

	[SerializeField] private UILabel headerLabel;

	public static void SetContext(Context newContext)
	{
		context = newContext;
	}

	private void OnEnable()
	{
		headerLabel.text = context == Context.OutOfCredits ? Localization.Localize("out_of_credits") : Localization.Localize("earn_more", "Earn More");
		context = Context.Default;
	}
}
