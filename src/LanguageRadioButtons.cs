/*
 * Builds one checkbox per language asset in Localization under a UIGrid. A click switches the
 * current language, saves it under the PlayerPrefs key i18n and closes the window after a short
 * delay.
 */
using UnityEngine;

[AddComponentMenu("Language Selection (Radio Buttons)")]
[RequireComponent(typeof(UIGrid))]
public class LanguageRadioButtons : MonoBehaviour 
{
	private UIGrid grid;
	
	public UICheckbox buttonPrefab;
	
	public Transform windowRoot;
	
	public UITweener closeTween;
	
	void Start ()
	{
		grid = GetComponent<UIGrid>();
		UpdateLanguages();
	}

	void UpdateLanguages ()
	{
		if (Localization.instance != null && Localization.instance.languages != null)
		{
			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; i++)
			{
				TextAsset lan = Localization.instance.languages[i];
				if (lan != null)
				{
					GameObject go = NGUITools.AddChild(gameObject, buttonPrefab.gameObject);
					go.name = lan.name;
					UICheckbox ck = go.GetComponent<UICheckbox>();
					
					if (ck == null)
					{
						Debug.LogError("Could not find UICheckbox on " + NGUITools.GetHierarchy(go)); continue;
					}
					
					// Every created checkbox shares this transform as its radio root, so they form
					// one group and checking one unchecks the others.
					ck.radioButtonRoot = this.transform;
					
					if (lan.name == Localization.instance.currentLanguage)
					{
						ck.isChecked = true;
					}
					
					UILabel label = go.GetComponentInChildren(typeof(UILabel)) as UILabel;
					
					// A missing label is logged, but the button is still added and wired to the
					// click handler.
					if (label == null)
					{
						Debug.LogError("Could not find label on " + NGUITools.GetHierarchy(go));
					}
					else
						label.text = lan.name;
					
					UIEventListener.Get(go).onClick += onLanguageClicked;
				}
			}
			grid.Reposition(false);
		}
	}

	public void onLanguageClicked(GameObject sender)
	{
		if (Localization.instance != null) Localization.instance.currentLanguage = sender.name;
		PlayerPrefs.SetString("i18n", sender.name);
		
		// Cancelling first restarts the delay on every click, so only one Close runs.
		CancelInvoke();
		Invoke("Close", 0.25f);
	}
	
	public void Close()
	{
		NGUITools.SetActive(windowRoot.gameObject, false);
	}
	
	public void TweenAndClose()
	{
		// Plays the close tween in reverse and hides the window 0.1 seconds after it ends.
		closeTween.Play (false);
		CancelInvoke();
		Invoke("Close", closeTween.duration + 0.1f);
	}
}
