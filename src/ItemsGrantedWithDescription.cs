/*
 * Fills and queues a popup that lists granted credits, keys, eggs, powerups and clubs. The static
 * Show fetches the popup once through ConnectionlessPopupManager, then DoShow writes the labels.
 * Each amount setter hides its group when the amount is zero or less, or shows it with a "+N" text
 * at a slot from GroupPositions. Slots are packed: a group takes the index equal to how many
 * groups before it are visible. DisplayWindow adds the credit and key amounts as deductions before
 * queuing the window, and CollectButtonPressed removes them again and posts UpdatePlayerStats.
 */
using UnityEngine;

public class ItemsGrantedWithDescription : MonoBehaviour
{
	#region Inspector

	/// <summary>
	/// Slot positions for visible groups, filled from index 0 in the order credits, keys, eggs,
	/// powerups, clubs; it needs one entry for each group that can be visible at once, up to five.
	/// </summary>
	[SerializeField]
	private Vector3[] GroupPositions;

	[SerializeField]
	private UILabel _TitleLabel;

	[SerializeField]
	private UILabel _DetailsLabel;

	[SerializeField]
	private UILabel _CreditsLabel;

	[SerializeField]
	private UILabel _KeysLabel;

	[SerializeField]
	private UILabel _EggsLabel;

	[SerializeField]
	private UILabel _PowerupsLabel;

	[SerializeField]
	private UILabel _ClubsLabel;

	[SerializeField]
	private GameObject _VipNotification;

	[SerializeField]
	private GameObject _FreeEggNotification;

	#endregion

	#region Private Variables

	private int _CreditsAmount;

	private int _KeysAmount;

	private int _EggsAmount;

	private int _PowerupsAmount;

	private int _ClubsAmount;

	#endregion

	#region Properties

	/// <summary>
	/// Cached popup reference, filled on the first Show; if Unity destroys the object, the null
	/// check fetches it again.
	/// </summary>
	private static ItemsGrantedWithDescription _Instance = null;
	private static ItemsGrantedWithDescription Instance
	{
		get
		{
			if (null == _Instance)
			{
				_Instance = ConnectionlessPopupManager.GetWindow<ItemsGrantedWithDescription>();
			}
			return _Instance;
		}
	}

	private GameObject Window
	{
		get
		{
			return gameObject;
		}
	}

	private int CreditsAmount
	{
		get
		{
			return _CreditsAmount;
		}
		set
		{
			_CreditsAmount = value;
			// Credits always take slot 0 when shown, so the other setters count them as occupying
			// it.
			if (0 >= _CreditsAmount)
			{
				NGUITools.SetActive(_CreditsLabel.transform.parent.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(_CreditsLabel.transform.parent.gameObject, true);
				_CreditsLabel.text = "+" + _CreditsAmount.ToString();
				_CreditsLabel.transform.parent.localPosition = GroupPositions[0];
			}
		}
	}

	private int KeysAmount
	{
		get
		{
			return _KeysAmount;
		}
		set
		{
			_KeysAmount = value;
			if (0 >= _KeysAmount)
			{
				NGUITools.SetActive(_KeysLabel.transform.parent.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(_KeysLabel.transform.parent.gameObject, true);
				_KeysLabel.text = "+" + _KeysAmount.ToString();
				// Example: with no credits and keys 5, GetFirstUnoccupiedIndex(1) returns 0, so
				// keys move up to slot 0.
				_KeysLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(1)];
			}
		}
	}

	private int EggsAmount
	{
		get
		{
			return _EggsAmount;
		}
		set
		{
			_EggsAmount = value;
			if (0 >= _EggsAmount)
			{
				NGUITools.SetActive(_EggsLabel.transform.parent.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(_EggsLabel.transform.parent.gameObject, true);
				_EggsLabel.text = "+" + _EggsAmount.ToString();
				_EggsLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(2)];
			}
		}
	}

	private int PowerupsAmount
	{
		get
		{
			return _PowerupsAmount;
		}
		set
		{
			_PowerupsAmount = value;
			if (0 >= _PowerupsAmount)
			{
				NGUITools.SetActive(_PowerupsLabel.transform.parent.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(_PowerupsLabel.transform.parent.gameObject, true);
				_PowerupsLabel.text = "+" + _PowerupsAmount.ToString();
				_PowerupsLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(3)];
			}
		}
	}

	private int ClubsAmount
	{
		get
		{
			return _ClubsAmount;
		}
		set
		{
			_ClubsAmount = value;
			if (0 >= _ClubsAmount)
			{
				NGUITools.SetActive(_ClubsLabel.transform.parent.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(_ClubsLabel.transform.parent.gameObject, true);
				_ClubsLabel.text = "+" + _ClubsAmount.ToString();
				_ClubsLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(4)];
			}
		}
	}

	#endregion

	#region Public Methods

	public static void Show(string title = "YOU HAVE EARNED", int creditsAmt = 0, int keysAmt = 0, int eggsAmt = 0, int powerupsAmt = 0, int clubsAmt = 0,
							bool vipApplied = false, bool freeEgg = false, string details = "")
	{
		Instance.DoShow(title, creditsAmt, keysAmt, eggsAmt, powerupsAmt, clubsAmt, vipApplied, freeEgg, details);
	}

	#endregion

	#region Private Methods

	private void DoShow(string title = "YOU HAVE EARNED", int creditsAmt = 0, int keysAmt = 0, int eggsAmt = 0, int powerupsAmt = 0, int clubsAmt = 0,
						bool vipApplied = false, bool freeEgg = false, string details = "")
	{
		_TitleLabel.text = title;
		_DetailsLabel.text = details;
		// The setters must run in this order, since each one's slot depends on the earlier amounts
		// already being current.
		CreditsAmount = creditsAmt;
		KeysAmount = keysAmt;
		EggsAmount = eggsAmt;
		PowerupsAmount = powerupsAmt;
		ClubsAmount = clubsAmt;
		// The VIP note appears only alongside a positive credit amount, and the free-egg note only
		// alongside positive eggs.
		NGUITools.SetActive(_VipNotification, (vipApplied && (CreditsAmount > 0)));
		NGUITools.SetActive(_FreeEggNotification, (freeEgg && (EggsAmount > 0)));
		DisplayWindow();
	}

	/// <summary>
	/// Counts the visible groups that come before the group at defaultIndex (0 credits through 4
	/// clubs). Example: credits 100, keys 0, eggs 3 and powerups 2 give powerups, index 3, a count
	/// of 2, placing it at GroupPositions[2].
	/// </summary>
	private int GetFirstUnoccupiedIndex(int defaultIndex)
	{
		int result = 0;
		if ((CreditsAmount > 0) && (0 < defaultIndex))
		{
			++result;
		}
		if ((KeysAmount > 0) && (1 < defaultIndex))
		{
			++result;
		}
		if ((EggsAmount > 0) && (2 < defaultIndex))
		{
			++result;
		}
		if ((PowerupsAmount > 0) && (3 < defaultIndex))
		{
			++result;
		}
		return result;
	}

	#endregion

	#region UI Events

	/// <summary>
	/// Undoes the deductions that DisplayWindow added, using the amounts held now, then asks player
	/// stats to redraw.
	/// </summary>
	public void CollectButtonPressed()
	{
		PlayerStatsUIDeductibles.RemoveCreditsDeduction(CreditsAmount);
		PlayerStatsUIDeductibles.RemoveKeysDeduction(KeysAmount);
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}

	#endregion

	#region Public API Methods

	public void DisplayWindow()
	{
		PlayerStatsUIDeductibles.AddCreditsDeduction(CreditsAmount);
		PlayerStatsUIDeductibles.AddKeysDeduction(KeysAmount);
		AbstractWindowsManager.Instance.AddToQueue(Window, 127);
	}

	#endregion
}
