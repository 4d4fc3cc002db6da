using UnityEngine;
using pririto.plugins;

/// <summary>
/// Invites friends to play along: Activate queues the popup, and its invite button opens the
/// contact picker with the game's viral texts.
/// </summary>
public class InviteGroupPopup : MonoBehaviour
{
	public void Activate()
	{
		AbstractWindowsManager.Instance.AddToQueue(gameObject);
	}

	//called from the invite button
	private void Invite()
	{
		ContactsPlugin.SelectContacts(true, 0, 0, "Chips", "Select Friends and Press Send", App.Config.smsViralText + " " + App.Config.recommenderUrl, App.Config.emailSubjectViralText, App.Config.emailBodyViralText + " " + App.Config.recommenderUrl);
		Close();
	}

	//called from the close button
	private void Close()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
