/*
 * Starts SetLabel on Start, on each enable and on each localization change; every run waits one
 * frame and then fetches the UILabel on this object.
 */
using System.Collections;
using UnityEngine;

#pragma warning disable 0108
public class BindKeyAfterLocalize : MonoBehaviour
{
	public string key = "contact_email";

	public string colorCode = "[cc99ff]";

	public void Start()
	{
		StartCoroutine(SetLabel());
	}

	public void OnEnable()
	{
		StartCoroutine(SetLabel());
	}

	public void OnLocalize()
	{
		StartCoroutine(SetLabel());
	}

	public IEnumerator SetLabel()
	{
		yield return null;
		UILabel uILabel = base.gameObject.GetComponent(typeof(UILabel)) as UILabel;
	}
}
