/*
 * Popup that shows a message, optionally run through localization, and shows or hides the OK and
 * Close buttons according to the prompt type.
 */
using UnityEngine;
	
public class GeneralStoreMessagePopup : MonoBehaviour
{	
    [SerializeField] private UILabel messageLabel;
    [SerializeField] private GameObject buttonOk;
    [SerializeField] private GameObject buttonClose;
	
    public void Setup(string message, PromptType prompt = PromptType.OK, bool messageIsLocalizationKey = false)
    {
		string messageToSet = string.Empty;
		if(messageIsLocalizationKey)
		{
			messageToSet = Localization.Localize(message);
		}
		else
		{
			messageToSet = message;
		}
		this.messageLabel.text = messageToSet;
		
		// OK_CLOSE shows both buttons; a prompt other than OK, CLOSE or OK_CLOSE hides both.
		bool showOk = ((prompt == PromptType.OK) || (prompt == PromptType.OK_CLOSE));
		NGUITools.SetActive(this.buttonOk, showOk);
		
		bool showClose = ((prompt == PromptType.CLOSE) || (prompt == PromptType.OK_CLOSE));
		NGUITools.SetActive(this.buttonClose, showClose);		
    }
}
