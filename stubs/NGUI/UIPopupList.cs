// Part of the small working replacement for NGUI 2.x: a drop-down list with the project's additions. A click opens
// the list as a child object "Drop-down List" holding one clickable child per item (named after the item); clicking
// an item selects it, tells onItemPressed and closes the list.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public delegate void OnSelectionChange(string item);
	public delegate void OnItemPressed(string item);

	public static UIPopupList current;

	public UIAtlas atlas;
	public UIFont font;
	public UILabel textLabel;
	public List<string> items = new List<string>();
	public bool isLocalized = false;
	public Color textColor = Color.white;
	public Color backgroundColor = Color.white;
	public Color highlightColor = new Color(152f / 255f, 1f, 51f / 255f, 1f);
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	public OnSelectionChange onSelectionChange;
	// Added by the project: told only when the player picks an item.
	public OnItemPressed onItemPressed;

	[SerializeField] string mSelectedItem;
	GameObject mChild;

	public bool isOpen { get { return mChild != null; } }

	public string selection
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			SelectWithoutNotifying(value);
			current = this;
			if (onSelectionChange != null) onSelectionChange(mSelectedItem);
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mSelectedItem, SendMessageOptions.DontRequireReceiver);
			current = null;
		}
	}

	/// <summary>Sets the selection and the label without telling anyone.</summary>
	public void SelectWithoutNotifying(string item)
	{
		mSelectedItem = item;
		if (item != null) SetLabelText(isLocalized ? Localization.Localize(item) : item);
	}

	public void SetLabelText(string text)
	{
		if (textLabel != null) textLabel.text = text;
	}

	public int GetSelectedIndex() { return items.IndexOf(mSelectedItem); }

	public string GetItemsAsString() { return string.Join(", ", items.ToArray()); }

	void Start()
	{
		if (string.IsNullOrEmpty(mSelectedItem))
		{
			if (items.Count > 0) selection = items[0];
		}
		else SelectWithoutNotifying(mSelectedItem);
	}

	void OnClick()
	{
		if (!enabled) return;
		if (isOpen) Close();
		else Open();
	}

	void OnDisable() { Close(); }

	void Open()
	{
		if (items.Count == 0) return;
		mChild = NGUITools.AddChild(gameObject);
		mChild.name = "Drop-down List";
		foreach (string item in items)
		{
			GameObject go = NGUITools.AddChild(mChild);
			go.name = item;
			UILabel lbl = go.AddComponent<UILabel>();
			lbl.text = isLocalized ? Localization.Localize(item) : item;
			lbl.color = textColor;
			go.AddComponent<BoxCollider>();
			UIEventListener.Get(go).onClick = OnItemClick;
		}
	}

	void Close()
	{
		if (mChild == null) return;
		NGUITools.Destroy(mChild);
		mChild = null;
	}

	void OnItemClick(GameObject go)
	{
		string item = go.name;
		Close();
		selection = item;
		if (onItemPressed != null) onItemPressed(item);
	}
}
