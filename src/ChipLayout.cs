using UnityEngine;
using System.Collections.Generic;		// for lists

public class ChipLayout : MonoBehaviour 
{
	public GameObject testPrefab;
	public GameObject spawnLocation ;
	public GameObject dealerLocation ;
	
	public UILabel chipAmount ;
	private GameObject previousChip ;		// the last chip that was added to the table
	private GameObject currentChip ;		// the most recent chip that was added to the table
	
	// these look understated just because of the way the prefab is scaled
	public float xDistance = 20.0f ;
	public float yDistance = 20.0f ;
	public float zDistance = 20.0f ;
		
	public float xOffset = 3.0f ;
	public float yOffset = 5.0f ;
	
	private List<GameObject> chipsTabled = new List<GameObject>() ;
	private List<GameObject> chipsToClear = new List<GameObject>() ;
	 
	// if set to 0 it's useless; absolutely needs to be populated in inspector
	[SerializeField] private Vector3 newChipPositionOffset = Vector3.zero ;
	private int chipsPerColumn = 5 ;		// this is a limit to the number of chips shown stacked in vertical plane
	
	public enum E_CHIP_COLOR
	{
		RED,
		GREEN,
		BLUE,
		YELLOW,
		PURPLE,
		BLACK,
		WHITE
	}
	
#region Class Interface Methods
	public int ChipsTableCount{ get { return chipsTabled.Count ; }}		// how many chips are currently on the table?
	
	// return the sprite name for the chip based on its color
	public static string getChipSpriteName(E_CHIP_COLOR chipColor )
	{
		string strSpriteName = "chipGreen";
		switch (chipColor)
		{
		case E_CHIP_COLOR.RED:
			strSpriteName= "chipRed";
			break;
		
		case E_CHIP_COLOR.GREEN:
			strSpriteName= "chipGreen";
			break;
		
		case E_CHIP_COLOR.BLUE:
			strSpriteName= "chipBlue";
			break;

		
		case E_CHIP_COLOR.YELLOW:
			strSpriteName= "chipYellow";
			break;
		
		case E_CHIP_COLOR.PURPLE:
			strSpriteName= "chipPurple";
			break;
		
		case E_CHIP_COLOR.BLACK:
			strSpriteName= "chipBlack";
			break;
		
		case E_CHIP_COLOR.WHITE:
			strSpriteName= "chipWhite";
			break;
		}
		
		
		return strSpriteName;
	}
	
	// set the chip value in the UI
	public void SetChipValue(long amount)
	{
		if (chipAmount != null)
		{
			chipAmount.text = amount.ToString("#,##0");
		}
	}
	
	// add a chip to the table
	public void AddToTable(GameObject chip, Vector3 localPosition )
	{
		previousChip = currentChip ;
		currentChip = chip;
		
		chipsTabled.Add(currentChip) ;
		
		UpdateCardPosition(currentChip, localPosition) ;
	}
	
	public void ToggleChipBonusLabel()
	{
		// get the spritechange component from the chip
		SpriteChange sac = chipsTabled[chipsTabled.Count-1].GetComponent(typeof(SpriteChange)) as SpriteChange;
		sac.Toggle2X(true);
	}
	
	// remove card from table
	public void RemoveCard(GameObject chip, bool destroyIt)
	{
		chipsTabled.Remove(chip) ;

		if (destroyIt)
		{
			Destroy(chip) ;
		}
	}
	
	// destroy all chips
	private void ClearChips()
	{
		if (chipsTabled.Count == 0)
		{
			HideChipAmount();
		}
		if (chipsToClear.Count > 0)
		{
			for (int index=0; index<chipsToClear.Count; index++)
			{
				GameObject chip = chipsToClear[index];
				Destroy(chip);
			}
			
			if (chipsTabled.Count == 0)
			{
				previousChip = null ;
				currentChip = null ;
			}
			chipsToClear.Clear() ;
		}
	}

	// Give the chips to the dealer, destroy them after an elapsed time is up.
	public void GiveToDealer()
	{
		HideChipAmount();
		if (chipsTabled.Count > 0)
		{
			for (int index=0; index<chipsTabled.Count; index++)
			{
				chipsTabled[index].transform.localPosition = dealerLocation.transform.localPosition;
			}
		}
		// now clear them out after 0.25 seconds
		ClearExistingChips(0.25f);	
	}

	// reset the chips to the player, and destroy them after a time out
	public void ReturnToPlayer()
	{
		HideChipAmount();
		if (chipsTabled.Count > 0)
		{
			for (int index=0; index<chipsTabled.Count; index++)
			{
				chipsTabled[index].transform.localPosition = spawnLocation.transform.localPosition;
			}
		}
		// now clear them out after 2.25 seconds
		ClearExistingChips(2.25f);	
	}
	
	// reset the chips to the player, and destroy them after a time out
	public void ReturnToPlayerAndClearChipsAtTime(float seconds)
	{
		
		HideChipAmount();
		if (chipsTabled.Count > 0)
		{
			for (int index=0; index<chipsTabled.Count; index++)
			{
				chipsTabled[index].transform.localPosition = spawnLocation.transform.localPosition;
			}
		}
		// now clear them out the number of seconds passed in
		ClearExistingChips(seconds);	
	}
	
	// After a delay set to default of 0.0 it will clear the existing chips in the list
	public void ClearExistingChips(float seconds = 0.0f)
	{
		chipsToClear.AddRange(chipsTabled) ;
		chipsTabled.Clear() ;
		previousChip = null ;
		currentChip = null ;
		if (seconds > 0.0f)
		{
			Invoke("ClearChips", seconds) ;
		}
		else
		{
			ClearChips();
		}
	}

	
	public void Spawn ( E_CHIP_COLOR chipColor)
	{
		GameObject instance = NGUITools.AddChild(this.gameObject, testPrefab) ;
		SpriteChange sChange = instance.GetComponent<SpriteChange>() ;
		sChange.SetSprite (getChipSpriteName(chipColor).ToString());
		
		AddToTable(instance, spawnLocation.transform.localPosition) ;
	}
	
	
	public void SpawnFromDealer ( E_CHIP_COLOR chipColor)
	{
		GameObject instance = NGUITools.AddChild(this.gameObject, testPrefab) ;
		SpriteChange sChange = instance.GetComponent<SpriteChange>() ;
		sChange.SetSprite (getChipSpriteName(chipColor).ToString());
		
		AddToTable(instance, dealerLocation.transform.localPosition) ;
	}
#endregion	// End of Class Interface Methods
	
	// show the UI
	private void ShowChipAmount()
	{
		if (chipAmount != null)
		{
			chipAmount.gameObject.SetActive(true);
		}
	}
	
	// hide the UI
	private void HideChipAmount()
	{
		if (chipAmount != null)
		{
			chipAmount.gameObject.SetActive(false);
		}
	}
		
	// which column is the current chip going to be added to?
	private int CurrentChipColumn
	{
		get
		{
		 	return Mathf.CeilToInt((chipsTabled.Count-1)/chipsPerColumn);		// ceiling since columns start at 0
		} 
	}
	
	private int NumFullChipColumns
	{
		get
		{
			return Mathf.FloorToInt((chipsTabled.Count-1)/chipsPerColumn);
		} 
	}
	
	// how many chips will we be adding to the current column?
	private int NumChipsInCurrentColumn
	{
		get
		{
			return chipsTabled.Count - Mathf.Max(0,NumFullChipColumns*chipsPerColumn);
		} 
	}
	
	// set the position of the chip on the table
	private void UpdateCardPosition(GameObject chip, Vector3 localPosition)
	{
		ShowChipAmount() ;
		
		chip.transform.localPosition = localPosition  ;
		
		if (chip.activeSelf == false)
		{
			chip.SetActive(true) ;
		}
		
		if (previousChip == null)
		{
			chip.transform.localPosition = ((newChipPositionOffset*NumChipsInCurrentColumn) + new Vector3(CurrentChipColumn*20, 0, 0)) ;
		}		
		else
		{
			Vector3 newChipPosition = ((newChipPositionOffset*NumChipsInCurrentColumn) + new Vector3(CurrentChipColumn*-75, 0, 0)) ;
			chip.transform.localPosition = newChipPosition ;
		}

	}
	
	
			
}
