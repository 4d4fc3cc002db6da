/*
 * Fills the title and message labels, skipping any that are unassigned, then activates the popup
 * object.
 */
using UnityEngine;

public class ErrorPopup : MonoBehaviour
{
	private const string TITLE = "Title" ;
	private const string MESSAGE = "Message" ;

	static ErrorPopup _ep ;

	public UILabel titleLabel ;
	public UILabel messageLabel ;

	/// <summary>
	/// Every construction overwrites the static reference, so ShowErrorPopup acts on the most
	/// recently constructed popup, not necessarily this one.
	/// </summary>
	public ErrorPopup()
	{
		_ep = this ;
	}
	
	void Start ()
	{
	}

	public void ShowErrorPopup( string title = "", string message = "")
	{
		if (_ep.titleLabel != null)
		{
			_ep.titleLabel.text = title ;
		}
		if (_ep.messageLabel != null)
		{
			_ep.messageLabel.text = message ;
		}
		NGUITools.SetActive(_ep.gameObject, true) ;
		Debug.Log("NEWSFLASH  IT'S WORKING!!!!!!!!!!!!!!") ;
	}
}
