/*
 * Plays reel particle effects for respins and shows or hides its object.
 */
using UnityEngine;

public class RespinStreakMessage : MonoBehaviour
{
    public ParticleSystem[] reelParticles;

    public void Awake()
    {
    }

    public void PlayParticles()
    {
        if (SlotsEngine.Instance.machine.NextToken() != SlotMachine.SpinType.RESPIN)
        {
            return;
        }
        // Runs only when the next token is a respin. Scanning from reel 1, the first locked reel i
        // plays reelParticles[i - 1], so a locked reel 3 plays element 2. Reel 0 is never checked.
        for (int i = 1; i < SlotsEngine.Instance.machine.numberOfReels; i++)
        {
            if (SlotsEngine.Instance.machine.reelsLocked[i])
            {
                this.reelParticles[i - 1].Play();
                break;
            }
        }
    }

    public void PlayIntialLockedParticle()
    {
        this.reelParticles[this.reelParticles.Length - 1].Play();
    }

    public void Show()
    {
        NGUITools.SetActive(base.gameObject, true);
    }

    public void Hide()
    {
        NGUITools.SetActive(base.gameObject, false);
    }
}
