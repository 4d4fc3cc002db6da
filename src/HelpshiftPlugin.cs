using System.Collections.Generic;

/// <summary>
/// The help desk: its FAQ and its support conversation. The device side that would open them is not
/// present on this platform; each screen asked for is recorded in shown.
/// </summary>
public class HelpshiftPlugin
{
	public const string FAQS = "FAQs";
	public const string SUPPORT = "Support";

	private static HelpshiftPlugin instance;

	public readonly List<string> shown = new List<string>();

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
		shown.Add(FAQS);
	}

	public void ShowSupport()
	{
		shown.Add(SUPPORT);
	}
}
