/*
 * Treats the label's current text as a format string and fills {0}, {1} and so on with each key's
 * BindData result, in array order. The fill runs at the end of the frame, after the component is
 * enabled or receives OnLocalize.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

[RequireComponent(typeof(UILocalize))]
[RequireComponent(typeof(UILabel))]
public class LocalizeDataBind : MonoBehaviour
{
	private UILabel localizedLabel
	{
		get
		{
			return GetComponent<UILabel>();
		}
	}

	[SerializeField]
	private DefaultDataType[] keys;
	
	private List<string> ParamResults = new List<string>();
	
	private void OnEnable()
	{
		StartCoroutine(WaitAndDataBind());
	}
	
	private void OnLocalize(Localization loc)
	{
		StartCoroutine(WaitAndDataBind());
	}
	
	private IEnumerator WaitAndDataBind()
	{
		// Waits until the end of the frame, so the text read below is the value it holds after
		// this frame's updates.
		yield return new WaitForEndOfFrame();
		
		CollectParamResults();
		
		var textToInjectData = localizedLabel.text;
		
		// Example: the text "Win {0} chips" with one key bound to "500" becomes "Win 500 chips";
		// after that the placeholders are gone until the text is localized again.
		localizedLabel.text = string.Format(textToInjectData, ParamResults.ToArray());
	}
	
	private void CollectParamResults()
	{
		ParamResults.Clear();
		foreach (var key in keys)
		{
			ParamResults.Add(key.BindData());
		}
	}
}
