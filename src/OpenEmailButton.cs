using UnityEngine;
using com.ether.extension;
using pririto;

/// <summary>
/// On click, opens an email with the serialized subject detail and body; the body is empty by
/// default.
/// </summary>
public class OpenEmailButton : MonoBehaviour 
{
	[SerializeField]
	private string SubjectDetail = "Leave Feedback";
	[SerializeField]
	private string Body = string.Empty;	
	void OnClick()
	{
		EmailSupport.OpenEmail(this.SubjectDetail, this.Body);
	}
}
