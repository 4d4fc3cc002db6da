using UnityEngine;

/// <summary>
/// Set label to ruby exp value.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class SetLabelToRubyExpValue : MonoBehaviour
{
	private UILabel label;
	
	void Awake()
	{
		label = gameObject.GetComponent<UILabel>();
	}
	
	void OnEnable()
	{
		Refresh();
	}
		
	public void Refresh()
	{
		if (label == null)
		{
			return;
		}
	}
}
