using System;
using UnityEngine;
using pririto.plugins;

/// <summary>
/// The window that asks a happy player (after a big win) to rate the game on its store page, or to
/// invite friends from the contacts. The rating prompt comes a day after the first chance at the
/// earliest, then at most once a day until the player rates; the inviter until the player has
/// invited, where the device has contacts. The +1 prompt needs the platform's sign-in, which the
/// device side does not give here. The debug panel forces either prompt open.
/// </summary>
public class RatingsFlow : MonoBehaviour
{
	private const string RATED_KEY = "ratings_flow_rated";
	private const string INVITED_KEY = "ratings_flow_invited";
	private const string LAST_PROMPT_KEY = "ratings_flow_last_prompt";
	private const double DAYS_BETWEEN_PROMPTS = 1;

	[SerializeField] private GameObject ratingPrompt;
	[SerializeField] private GameObject inviterPrompt;

	private bool forced = false;

	public static bool CanShowRatingPrompt
	{
		get
		{
			if (PlayerPrefs.GetInt(RATED_KEY, 0) == 1)
			{
				return false;
			}
			if (!PlayerPrefs.HasKey(LAST_PROMPT_KEY))
			{
				StampPrompt();
				return false;
			}
			long last = long.Parse(PlayerPrefs.GetString(LAST_PROMPT_KEY));
			return (DateTime.UtcNow - new DateTime(last, DateTimeKind.Utc)).TotalDays >= DAYS_BETWEEN_PROMPTS;
		}
	}

	public static bool CanShowInviterPrompt
	{
		get
		{
			return PlayerPrefs.GetInt(INVITED_KEY, 0) == 0 && ContactsPlugin.ContactsExist();
		}
	}

	public static bool CanShowPlusOnePrompt
	{
		get
		{
			return false;
		}
	}

	void OnEnable()
	{
		if (!forced)
		{
			ShowPrompt(CanShowRatingPrompt || !CanShowInviterPrompt);
		}
	}

	void OnDisable()
	{
		forced = false;
	}

	public void ForceOpenPromptRating()
	{
		forced = true;
		ShowPrompt(true);
	}

	public void ForceOpenPromptInviter()
	{
		forced = true;
		ShowPrompt(false);
	}

	private void ShowPrompt(bool rating)
	{
		NGUITools.SetActive(ratingPrompt, rating);
		NGUITools.SetActive(inviterPrompt, !rating);
		if (rating)
		{
			StampPrompt();
		}
	}

	private static void StampPrompt()
	{
		PlayerPrefs.SetString(LAST_PROMPT_KEY, DateTime.UtcNow.Ticks.ToString());
		PlayerPrefs.Save();
	}

	//called from the rate button
	private void Rate()
	{
		PlayerPrefs.SetInt(RATED_KEY, 1);
		PlayerPrefs.Save();
		Application.OpenURL(App.Config.recommenderUrl);
		Close();
	}

	//called from the invite button
	private void Invite()
	{
		PlayerPrefs.SetInt(INVITED_KEY, 1);
		PlayerPrefs.Save();
		ContactsPlugin.SelectContacts(true, 0, 0, "Chips", "Select Friends and Press Send", App.Config.smsViralText + " " + App.Config.recommenderUrl, App.Config.emailSubjectViralText, App.Config.emailBodyViralText + " " + App.Config.recommenderUrl);
		Close();
	}

	//called from the later and close buttons
	private void Close()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
