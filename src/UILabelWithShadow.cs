/*
 * Keeps a label and its shadow label showing the same text, and writes both only when the new
 * value differs.
 */
using UnityEngine;

public class UILabelWithShadow : MonoBehaviour 
{
	[SerializeField]
	private UILabel label;
	[SerializeField]
	private UILabel labelShadow;
	
	private string mText = string.Empty;
	
	public string text
	{
		get
		{
			return this.mText;
		}
		
		set
		{
			if(this.mText != value)
			{
				this.mText = value;
				
				this.label.text = this.text;
				this.labelShadow.text = this.text;
			}
		}
	}
}
