/*
 * Shows one of three rank frames over a symbol, as chosen by ReelSymbol.SetSprite.
 */
using UnityEngine;

public class ReelSymbolFrame : MonoBehaviour
{
	public UISprite frame;
	public MeshRenderer glowEffect;
	public ParticleSystem particles;
	
	private int currentRank;
	
	public Transform rank1; // highest rank
	public Transform rank2;
	public Transform rank3;
	
	public void Awake()
	{
		// Stacks all three rank graphics at the frame's origin, so whichever one is active appears
		// in the same place.
		rank1.transform.localPosition = Vector3.zero;
		rank2.transform.localPosition = Vector3.zero;
		rank3.transform.localPosition = Vector3.zero;
	}
	
	public void SetFrame(int rank)
	{
		if (rank == currentRank)
		{
			return;
		}
		
		// Each supported rank turns on exactly one rank graphic and turns off the glow; any other
		// rank only logs a warning and leaves the current graphics as they are.
		switch (rank)
		{
			case 1:
				NGUITools.SetActive(rank1.gameObject, true);
				NGUITools.SetActive(rank2.gameObject, false);
				NGUITools.SetActive(rank3.gameObject, false);
				NGUITools.SetActive(glowEffect.gameObject, false);
			break;
			case 2:
				NGUITools.SetActive(rank1.gameObject, false);
				NGUITools.SetActive(rank2.gameObject, true);
				NGUITools.SetActive(rank3.gameObject, false);
				NGUITools.SetActive(glowEffect.gameObject, false);
			break;
			case 3:
				NGUITools.SetActive(rank1.gameObject, false);
				NGUITools.SetActive(rank2.gameObject, false);
				NGUITools.SetActive(rank3.gameObject, true);
				NGUITools.SetActive(glowEffect.gameObject, false);
			break;
			default:
				Debug.LogWarning("Frame rank " + rank + " not supported");
			break;
		}
	}
}
