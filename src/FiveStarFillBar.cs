/*
 * Keeps five star sprites in step with the five-star machine's freespinStarsLocked flags. Awake
 * registers for the spin and free-spin notifications and moves the bar onto a
 * FiveStarBarTransformMount if one exists. Start hides every star and then runs UpdateUI, which
 * shows exactly the locked ones. SpinFinished hides a reel's star if it is not locked. On a free
 * spin, the star whose index equals the remaining free-spin count goes wild. When a spin ends, and
 * when a FlyToTarget sends DestinationReached, the stars are synced again.
 */
using UnityEngine;

public class FiveStarFillBar : MonoBehaviour
{
	private FiveStarBarTransformMount mountToTransform;
	
	private FiveStarSlotMachine _fiveStarMachine;
	private FiveStarSlotMachine fiveStarMachine
	{
		get 
		{
			if(_fiveStarMachine == null)
			{
				// The "as" cast gives null when the engine's machine is another type; since the
				// getter only caches non-null results, each access tries the cast again.
				_fiveStarMachine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine as FiveStarSlotMachine;
			}
			return _fiveStarMachine;
		}
	}
	public FiveStarFilledSprite[] filledStars = new FiveStarFilledSprite[5];	
	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnFreeSpinsStart");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnFreeSpinsEnd");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		NotificationCenter.DefaultCenter.AddObserver(this, "LoadLevelClicked");
		mountToTransform = FindObjectOfType<FiveStarBarTransformMount>();
		if(mountToTransform)
		{
			// Setting parent keeps the mount's world pose and recomputes its local values against
			// this bar's parent, so copying them below places the bar exactly where the mount
			// sits.
			mountToTransform.transform.parent = transform.parent;
			transform.localPosition = mountToTransform.transform.localPosition;
			transform.localRotation = mountToTransform.transform.localRotation;
			transform.localScale = mountToTransform.transform.localScale;
		}
	}
	
	void Start()
	{
		if(fiveStarMachine == null)
		{
			Debug.LogError("SlotsEngine.Instance.machine is not a five star machine!");
		}
		foreach(FiveStarFilledSprite sprite in filledStars)
		{
			NGUITools.SetActive(sprite.gameObject,false);
		}
		
		LoadFiveStarProgress();

	}
	
	void FillStar(int index)
	{
		NGUITools.SetActive(filledStars[index].gameObject,true);
	}
	
	/// <summary>
	/// The reel number is used directly as an array index, so it must lie in 0 to
	/// filledStars.Length - 1.
	/// </summary>
	public bool IsFilled(int reel)
	{
		return filledStars[reel].gameObject.activeSelf;
	}
	void DestinationReached()
	{
		UpdateUI();
	}
	void UpdateUI()
	{
		for(int i = 0; i< filledStars.Length; i++)
		{
			// A star is toggled only when its shown state differs from its lock flag, so stars
			// that already match are left alone.
			if( fiveStarMachine.freespinStarsLocked[i] != filledStars[i].gameObject.activeSelf)
			{
				NGUITools.SetActive(filledStars[i].gameObject, fiveStarMachine.freespinStarsLocked[i]);
			}
		}
	}
	
	public void TurnToWild(int reel)
	{
		filledStars[reel].GoWild();
		
		// The next reel's star is hidden on the bar held by FreeSpinUI; for example, reel 2 of 5
		// hides star 3, and the last reel hides nothing.
		if(reel < MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels - 1)
		{
			FreeSpinUI.Instance.fiveStarsFillBar.filledStars[reel+1].HideWild();
		}
	}
	
	void OnFreeSpinsStart()
	{
	}
	void OnFreeSpinsEnd()
	{
		UpdateUI();
	}
	
	public void SpinFinished(int reelNumber)
	{
		if(!fiveStarMachine.freespinStarsLocked[reelNumber])
		{
			NGUITools.SetActive(filledStars[reelNumber].gameObject,false);
		}
	}
	
	protected void OnSpinStarted(Notification notification)
	{
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			// The remaining token count is used as a star index, so with 3 free spins left the
			// fourth star goes wild; the count must stay below filledStars.Length.
			int freespinsLeft = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.GetTokenCount(SlotMachine.SpinType.FREESPIN);
			FreeSpinUI.Instance.fiveStarsFillBar.filledStars[freespinsLeft].GoWild();
		}
	}
	
	protected void OnSpinEnded(Notification notification)
	{
		// Sync runs 0.4 seconds after the spin ends, so the stars change after a delay rather than
		// at the same moment.
		Invoke("UpdateUI",.4f);
	}
	
	public void LoadFiveStarProgress()
	{
		UpdateUI();
	}
}
