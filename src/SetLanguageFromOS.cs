/*
 * Chooses the Localization language from the locale string stored under the PlayerPrefs key
 * "i18n". It matches that string against the component's language list and falls back to "en", and
 * it runs on Start and again on resume when the stored value differs. Awake logs the system
 * culture and shows or hides the language selector.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

[RequireComponent(typeof(Localization))]
public class SetLanguageFromOS : MonoBehaviour
{
    public GameObject languageSelection;

    private Localization localization;

    public bool disableLanguageSelection = true;

    string Language = "en";

    private string previousLanguage = string.Empty;

    /// <summary>
    /// Unanchored, so any string containing a form like "pt-BR" or a three-letter country suffix
    /// counts as complex.
    /// </summary>
    private string[] complexLanguagePatterns = { "[a-z]{2}-[A-Z]{2}[A-Z]?" };
    private string[] matchingRegexes = { "{0}-[A-Z]{{2}}[A-Z]?" };

    void Awake()
    {
        Debug.Log(System.Globalization.CultureInfo.CurrentCulture.Name);
        Debug.Log("SetLanguageFromOS - System culture : " + System.Globalization.CultureInfo.CurrentCulture.Name + "  Parent culture : " + System.Globalization.CultureInfo.CurrentCulture.Parent.Name);

        localization = gameObject.GetComponent<Localization>();

        if(languageSelection == null)
        {
            return;
        }
        
        bool active = true;

        if (disableLanguageSelection)
        active = false;

        // In the editor the selector is always shown, overriding disableLanguageSelection.
        if (Application.isEditor)
         active = true;

        NGUITools.SetActive(languageSelection, active);
    }

	void Start() 
    {
        SetupLanguage();
	}
	
    void SetLanguage(string useLanguage)
    {
        Debug.Log("Set Language : " + useLanguage);
        // Persists the choice under "Language", a different key from the "i18n" one that
        // SetupLanguage reads.
        PlayerPrefs.SetString("Language", useLanguage);
        localization.startingLanguage = useLanguage;
        localization.currentLanguage = useLanguage;
        Language = useLanguage;
    }

    public void SetupLanguage()
    {
        if (!localization)
            localization = gameObject.GetComponent<Localization>();

        string langLocale = System.Globalization.CultureInfo.CurrentCulture.Name;
        // The culture name read above is overwritten here, so only the stored "i18n" value is
        // matched.
        langLocale = PlayerPrefs.GetString("i18n");
        
        string languageName = checkIfLanguageExists(langLocale);

        if (languageName == null)
        {
            languageName = "en";
        }

        // Skips SetLanguage when the resolved name equals the last applied one, so repeated calls
        // are cheap.
        if (languageName.Equals(previousLanguage))
        {
            return;
        }
        else
        {
            previousLanguage = languageName;
        }

        SetLanguage(languageName);
    }

    /// <summary>
    /// Returns the matching name from localization.languages, or null. For input "pt-BR", complex
    /// entries must equal "pt-BR" and plain entries must equal "pt". For input "fr", the country
    /// code is empty, so only a plain "fr" entry can match. When several entries match, the last
    /// one in the list wins.
    /// </summary>
    string checkIfLanguageExists(string name)
    {
        bool isComplex = (complexLanguageIndex(name) >= 0) ? true : false;
        string languageCode = name;
        string countryCode = string.Empty;

        if (isComplex)
        {
            MatchCollection matches = Regex.Matches(name, "([a-z]{2})-([A-Z]{2}[A-Z]?)");
            languageCode = matches[0].Groups[1].Value;
            countryCode = matches[0].Groups[2].Value;
        }

        string matchedLanguageName = null;
        for (int i = 0; i < localization.languages.Length; i++)
        {
            int match = complexLanguageIndex(localization.languages[i].name);
            if (match >= 0)
            {
                if (localization.languages[i].name == (languageCode + "-" + countryCode))
                {
                    matchedLanguageName = localization.languages[i].name;
                }
            }
            else
            {
                if (languageCode == localization.languages[i].name)
                {
                    matchedLanguageName = localization.languages[i].name;
                }
            }
        }

        return matchedLanguageName;
    }

    private int complexLanguageIndex(string locale)
    {
        for (int i = 0; i < complexLanguagePatterns.Length; i++)
        {
            if (Regex.IsMatch(locale, complexLanguagePatterns[i]))
            {
                return i;
            }
        }
        return -1; //no match
    }
    
    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            //check if language has changed on resume.
            if (PlayerPrefs.GetString("i18n") != Language)
            {
                SetupLanguage();
            }
        }
    }
}
