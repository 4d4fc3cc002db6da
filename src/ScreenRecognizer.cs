/*
 * Manages screen orientation by saving a preferred Orientation in PlayerPrefs and turning it into
 * Unity autorotate flags plus a one-off Screen.orientation snap. On Start, and on later level
 * loads, loadGameOrientation applies either the inspector's tabletOrientation or the saved
 * preference, though only once per component. Other code can call YieldForceOrientation to save
 * and apply a new preference, or RestorePreferredOrientation to re-apply the saved one.
 */
using UnityEngine;
using System.Collections;

public class ScreenRecognizer : MonoBehaviour
{
    public bool useLockScreen = false;

	public enum Orientation
	{
		PORTRAIT,       // 0
		LANDSCAPE,		// 1
		BOTH,			// 2
		KINDLE,			// 3
	}

	/// <summary>
	/// The stored integer does not follow enum order: 0 is BOTH, 1 is PORTRAIT and 2 is LANDSCAPE.
	/// Anything else reads as BOTH.
	/// </summary>
	private static Orientation GetOrientationFromInt(int i)
	{
		switch (i)
		{
			case 0:
				return Orientation.BOTH;
			case 1:
				return Orientation.PORTRAIT;
			case 2:
				return Orientation.LANDSCAPE;

			default:
				return Orientation.BOTH;
		}
	}

	private static int GetIntFromOrientation (Orientation o)
	{
		// KINDLE has no stored code and saves as 0, so it reads back as BOTH.
		switch (o)
		{
			case Orientation.BOTH:
				return 0;
			case Orientation.PORTRAIT:
				return 1;
			case Orientation.LANDSCAPE:
				return 2;
			default:
				return 0;
		}
	}

	private static Orientation PreferredOrientation
	{
		get
		{
			// With no saved value, the default of 0 gives BOTH.
			int OIndex = PlayerPrefs.GetInt("PreferredScreenOrientation", 0);
			return GetOrientationFromInt(OIndex);
		}
		set
		{
			PlayerPrefs.SetInt("PreferredScreenOrientation", GetIntFromOrientation(value));
		}
	}

	public static int OrientationIndex
	{
		get { return GetIntFromOrientation(PreferredOrientation); }
	}

	private bool gameOriantationLoaded = false;
	
	public Orientation tabletOrientation = Orientation.BOTH;

	void Start()
	{
        loadGameOrientation();
	}

    void OnLevelWasLoaded(int level)
    {
        loadGameOrientation();
    }

    private void loadGameOrientation()
    {
        // The flag turns every call after the first one on this component into a no-op, including
        // the one from OnLevelWasLoaded.
        if (!gameOriantationLoaded)
        {
            if (useLockScreen)
            {
                // Lock-screen mode applies tabletOrientation without saving it as the preference.
                StartCoroutine(LockOrientation(tabletOrientation));
            }
            else
            {
                YieldForceOrientation(PreferredOrientation);
                StartCoroutine(LockOrientation(PreferredOrientation));
            }

            gameOriantationLoaded = true;
        }
    }

	public static void RestorePreferredOrientation()
	{
		Screen.orientation = ScreenOrientation.AutoRotation;
		ControlAutoRotation(GetOrientationFromInt(OrientationIndex));
	}

	private static void ControlAutoRotation(Orientation O)
	{
		Debug.LogWarning("CS:: CONTROL AUTO ROTATION FROM " + Screen.orientation + " TO " + O.ToString());

		// This only sets the autorotate flags, which Unity honours while Screen.orientation is
		// AutoRotation. KINDLE allows only landscape-left and upright portrait.
		switch (O)
		{
			case Orientation.PORTRAIT:
				Screen.autorotateToLandscapeLeft = false;		
				Screen.autorotateToLandscapeRight = false;
				Screen.autorotateToPortrait = true;
				Screen.autorotateToPortraitUpsideDown = true;
				break;
			case Orientation.LANDSCAPE:
				Screen.autorotateToLandscapeLeft = true;		
				Screen.autorotateToLandscapeRight = true;
				Screen.autorotateToPortrait = false;
				Screen.autorotateToPortraitUpsideDown = false;
				break;
			case Orientation.BOTH:
				Screen.autorotateToLandscapeLeft = true;		
				Screen.autorotateToLandscapeRight = true;
				Screen.autorotateToPortrait = true;
				Screen.autorotateToPortraitUpsideDown = true;
				break;
			case Orientation.KINDLE:
				Screen.autorotateToLandscapeLeft = true;		
				Screen.autorotateToLandscapeRight = false;
				Screen.autorotateToPortrait = true;
				Screen.autorotateToPortraitUpsideDown = false;
				break;
			default:
				break;
		}
	}

	public static void YieldForceOrientation(Orientation orient)
	{
		PreferredOrientation = orient;

		Debug.LogWarning(orient.ToString());

		Screen.orientation = ScreenOrientation.AutoRotation;
		ControlAutoRotation(orient);
	}

	/// <summary>
	/// Snaps Screen.orientation to a concrete orientation matching the device where possible, waits
	/// 0.5 s, then sets the autorotate flags. For PORTRAIT with the device in neither portrait
	/// pose, Screen.orientation is left unchanged; KINDLE has no snap at all.
	/// </summary>
	private IEnumerator LockOrientation(Orientation O)
	{
		switch (O) 
		{
		case Orientation.LANDSCAPE:
		{
			if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
			{
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
			else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
			{
				Screen.orientation = ScreenOrientation.LandscapeRight;
			}
			else
			{
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
            break;
		}
		case Orientation.PORTRAIT:
		{
			if (Input.deviceOrientation == DeviceOrientation.Portrait)
			{
				Screen.orientation = ScreenOrientation.Portrait;
			}
			else if (Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown)
			{
				Screen.orientation = ScreenOrientation.PortraitUpsideDown;
			}
            break;
		}
		case Orientation.BOTH:
		    Screen.orientation = ScreenOrientation.AutoRotation;
            break;
        }
	    
        yield return new WaitForSeconds(0.5f);
        ControlAutoRotation( O );
	}
}
