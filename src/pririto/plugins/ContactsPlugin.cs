using UnityEngine;

namespace pririto.plugins
{
	/// <summary>
	/// The device's address book and mail composer. The device side is not present on this platform:
	/// there are no contacts, and nothing is sent. The mail the game hands over goes to the log.
	/// </summary>
	public class ContactsPlugin
	{
		public static bool ContactsExist()
		{
			return false;
		}

		/// <summary>
		/// Opens the contact picker (title) to invite the chosen contacts by SMS or mail with the texts
		/// given; rewardPerContact and maxReward (in currency) are what the picker offers for them.
		/// </summary>
		public static void SelectContacts(bool multipleSelection, int rewardPerContact, int maxReward, string currency, string title, string smsText, string emailSubject, string emailBody)
		{
		}

		/// <summary>
		/// Opens the mail composer with the subject and body.
		/// </summary>
		public static void sendMail(string subject, string body)
		{
			Debug.Log("ContactsPlugin: mail \"" + subject + "\": " + body);
		}
	}
}
