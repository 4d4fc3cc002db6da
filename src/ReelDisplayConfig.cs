using UnityEngine;

[System.Serializable]
public class ReelDisplayConfig : ScriptableObject
{
	// Should we use regular symbol graphics on their own, or new symbols created from
	// assembling an outline, gembs, accents and border files
	public bool useSymbolRankFrames = false;
	public float symbolScale = 1.0f;
	
	[ReadOnlyInInspector]
	public float symbolAspectRatio = 1.0f;
	
	// Normally winning symbols will get highlight burst effect if
	// the max displayScale is less than this and the reel is not
	// visibly offset.
	public float highlightBurstScale = 1.22f;
	
	// The vertical distance from symbol center to symbol center
	// when in motion on the reel.  This is usually based on the 
	// longest edge of the symbol plus a bit to pad.
	public float symbolSpacing = 150;
	
	public bool useMotionBlur = true;
		
	public float motionBlurScale = 3.53f;
	public float motionBlurMaxWidth = 163.0f;
	
	public float motionBlurStretch = 1.0f;

	// How much of the column is taken up by the symbols when stopped.
	public float gridColumnWidth = 0.48f;
	
	// Radius of the motion blur reel
	[Tooltip("Radius of the motion blur reel")]
	public float motionBlurRadius = 4.5f;

	// How many motion blur symbols to generate per reel in order 
	// to avoid making enormous reel objects for reels with a lot
	// of symbols
	[Tooltip("How many motion blur symbols to put on a reel, so it doesn't get too big if a reel has a large number of symbols")]
	public int motionBlurSymbolsCount = 40;

	// Speed of the linear interpolation from 1 to 0 per frame
	// for the motion blur visibility alpha
	public float motionBlurFadeOutSpeed = 0.02f;
	
	// The delay between starting the spin and a reel stopping
	public float stopDelay = 0.018f;
	
	// When a scatter, star or special item is gotten, extend the spinning by this much time and
	// play the star/scatter racer effect
	[Tooltip("When a scatter, star or special item is gotten, extend the spinning by this much time and play the star/scatter racer effect")]
	public float spinLongerTime = 1.66f;
    public static ReelDisplayConfig GetReelDisplayConfig()
    {
		string path = "game/" + SlotsLiteConstants.getGame() + "/ReelDisplayConfig";
        ReelDisplayConfig reelDisplayConfig = (Resources.Load(path, typeof(ReelDisplayConfig))) as ReelDisplayConfig;
        if (reelDisplayConfig != null)
        {
            return reelDisplayConfig;
        }
        else
        {
			Debug.Log("No reel display config at " + path);

			return null;
        }
    }
}
