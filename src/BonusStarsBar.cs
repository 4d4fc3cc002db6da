/*
 * Shows a row of stars as a count. After a delay, SetVisibleStars activates stars up to the
 * requested count, or clears all of them for zero. The count only grows: a lower nonzero request
 * changes nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0108
public class BonusStarsBar : MonoBehaviour
{
	private int visibleStars;

	private int lastVisibleStars;

	public GameObject[] stars;

	public void Start()
	{
		ResetVisibleStars();
	}

	public void Update()
	{
	}

	public void SetVisibleStars(int setTo, float delay)
	{
		// A coroutine cannot start on an inactive object, so the request is skipped while the
		// object is inactive.
		if (base.gameObject.active)
		{
			StartCoroutine(SetVisibleStarsDelayed(setTo, delay));
		}
	}

	private IEnumerator SetVisibleStarsDelayed(int setTo, float delay)
	{
		yield return new WaitForSeconds(delay);
		if (setTo > 0 && visibleStars < setTo)
		{
			// A count above the array length logs a warning and changes nothing; for example, 6
			// with 5 stars.
			if (setTo <= stars.Length)
			{
				for (int i = visibleStars; i < setTo; i++)
				{
					NGUITools.SetActive(stars[i], true);
				}
				visibleStars = setTo;
			}
			else
			{
				Debug.LogWarning("Tried to set star to " + setTo + " (too high? max = " + stars.Length + ")");
			}
		}
		else if (setTo == 0)
		{
			ResetVisibleStars();
		}
	}

	public void ResetVisibleStars()
	{
		visibleStars = 0;
		for (int i = 0; i < stars.Length; i++)
		{
			NGUITools.SetActive(stars[i], false);
		}
	}

	public Transform GetNextBonusStar()
	{
		// Clamps to the last star: with 5 stars all visible, this returns index 4.
		return stars[Mathf.Min(visibleStars, stars.Length - 1)].transform;
	}
}
