namespace pririto.plugins
{
	/// <summary>
	/// The device's address book and mail composer. The device side is not present on this platform:
	/// there are no contacts, and nothing is sent. What the game hands over is kept: the invite texts
	/// of the last contact selection and the last mail.
	/// </summary>
	public class ContactsPlugin
	{
		public static string inviteSmsText;
		public static string inviteEmailSubject;
		public static string inviteEmailBody;
		public static string mailSubject;
		public static string mailBody;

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
			inviteSmsText = smsText;
			inviteEmailSubject = emailSubject;
			inviteEmailBody = emailBody;
		}

		/// <summary>
		/// Opens the mail composer with the subject and body.
		/// </summary>
		public static void sendMail(string subject, string body)
		{
			mailSubject = subject;
			mailBody = body;
		}
	}
}
