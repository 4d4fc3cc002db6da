using UnityEngine;

/// <summary>
/// The help desk: its FAQ and its support conversation. The device side that would open them is not
/// present on this platform; each screen asked for goes to the log.
/// </summary>
public class HelpshiftPlugin
{
	public const string FAQS = "FAQs";
	public const string SUPPORT = "Support";

	private static HelpshiftPlugin instance;

	public static HelpshiftPlugin Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new HelpshiftPlugin();
			}
			return instance;
		}
	}

	public void ShowFAQs()
	{
		Debug.Log("HelpshiftPlugin: " + FAQS);
	}

	public void ShowSupport()
	{
		Debug.Log("HelpshiftPlugin: " + SUPPORT);
	}
}
