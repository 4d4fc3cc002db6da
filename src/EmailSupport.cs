/*
 * Opens the Helpshift support screen and ignores both arguments.
 */
using UnityEngine;

public class EmailSupport
{
	public static void OpenEmail(string subjectDetail, string body)
	{
		HelpshiftPlugin.Instance.ShowSupport();
	}
}
