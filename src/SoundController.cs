/*
 * Singleton, found lazily in the scene, that maps SoundCondition values to inspector-assigned
 * clips. Every clip is played through SoundManager's capped SFX channel.
 */
using UnityEngine;
public class SoundController : MonoBehaviour
{
    private static SoundController instance;

    public static SoundController Instance
	{
        get
		{
            if (instance == null)
			{
                instance = GameObject.FindObjectOfType<SoundController>();
            }
            return instance;
        }
    }
	
	public AudioClip[] dealSounds;
	
	public AudioClip winSound;
	
	public AudioClip loseSound;
	
	public AudioClip pushSound;
	
	public AudioClip levelUpSound;
	
	public AudioClip purchaseSound;
	
	public void PlaySound(AudioClip clip, string cappedID = "UI") 
    {
		SoundManager.PlayCappedSFX(clip, cappedID);
    }
	
	/// <summary>
	/// This overload ignores cappedID and always plays on the "UI" cap.
	/// </summary>
	public void PlaySound(SoundCondition sc, string cappedID = "UI")
	{
		switch (sc)
		{
        case SoundCondition.DEAL:
			// Random.Range with int bounds excludes the upper bound, so only indices 0 and 1 are
			// picked. dealSounds needs at least two clips, and any extra clips are never played.
			int rand = UnityEngine.Random.Range(0, 2);
			PlaySound(dealSounds[rand], "UI");
			break;
        case SoundCondition.WIN:
            PlaySound(winSound, "UI");
            break;
        case SoundCondition.LOSE:
            PlaySound(loseSound, "UI");
            break;
        case SoundCondition.PUSH:
            PlaySound(pushSound, "UI");
            break;
        case SoundCondition.LEVEL_UP:
            PlaySound(levelUpSound, "UI");
            break;
        case SoundCondition.PURCHASE:
            PlaySound(purchaseSound, "UI");
            break;
        default:
            break;
		}
	}
}
