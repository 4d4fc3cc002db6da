// Part of the small working replacement for NGUI 2.x: a text input. A tap selects it and opens the device's
// keyboard; what is typed there shows on its label, and when the keyboard is done the text is submitted to
// onSubmit and to eventReceiver's functionName (this object when no receiver is set).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public delegate void OnSubmit(string inputString);

	public static UIInput current;

	public UILabel label;
	public TouchScreenKeyboardType type = TouchScreenKeyboardType.Default;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";
	public OnSubmit onSubmit;

	string mText = "";
	TouchScreenKeyboard mKeyboard;

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (label != null) label.text = mText;
		}
	}

	public bool selected
	{
		get { return UICamera.selectedObject == gameObject; }
		set { UICamera.selectedObject = value ? gameObject : (selected ? null : UICamera.selectedObject); }
	}

	void OnSelect(bool isSelected)
	{
		if (isSelected) mKeyboard = TouchScreenKeyboard.Open(mText, type);
		else if (mKeyboard != null)
		{
			mKeyboard.active = false;
			mKeyboard = null;
		}
	}

	void Update()
	{
		if (mKeyboard == null) return;
		if (mKeyboard.text != mText) text = mKeyboard.text;
		if (!mKeyboard.done) return;
		mKeyboard = null;
		current = this;
		if (onSubmit != null) onSubmit(mText);
		(eventReceiver != null ? eventReceiver : gameObject).SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
		current = null;
	}
}
