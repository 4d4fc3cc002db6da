/*
 * Shows one leaderboard slot: a slot number, a name label and a score, plus a glow tween replayed
 * on updates and a separate glow for the local player.
 */
using UnityEngine;

public class TournamentPlayerHolder : MonoBehaviour {


	public UILabel scoreLabel;
    public UILabel nameLabel;
    public UILabel slotNumber;
    public TweenAlpha glowTween;
    public GameObject mainPlayerGlow;
    public int positions = -1;

    public void SetSlot(int num)
    {
        slotNumber.text = num.ToString();
    }

    public void SetInfo(int pos, string score, Color color)
    {
        positions = pos;
		// A position above zero shows as "P3:" for pos 3, while zero or below shows "ME:".
		nameLabel.text = (pos > 0) ? "P" + positions + ":" : "ME:";
		scoreLabel.text = score;
        nameLabel.color = color;
    }

    public void PlayUpdateGlow()
    {
        glowTween.Reset();
        glowTween.Play(true);
    }

    public void PlayerGlowSetActive(bool isActive)
    {
        NGUITools.SetActive(mainPlayerGlow, isActive);
    }
}
