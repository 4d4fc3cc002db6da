/*
 * Shows a window listing granted credits, keys, eggs and powerups. The static Show overloads find
 * the single window through the popup manager and forward to a matching DoShow. DoShow writes the
 * message, assigns the four amounts through setters that hide empty rows and stack the visible
 * ones into GroupPositions slots, sets the VIP and free-egg notices, and calls ShowWindow.
 * ShowWindow registers the credits and keys as stat deductions before activating the window, and
 * CollectButtonPressed removes those deductions and asks the player stats to refresh.
 */
using UnityEngine;

public class ItemsGrantedWindow : MonoBehaviour
{
	[SerializeField] private GameObject Window;
	/// <summary>
	/// Row slots from the top; there must be an entry for each row that can be visible at once, up
	/// to four.
	/// </summary>
	[SerializeField] private Vector3[] GroupPositions;

	
	[SerializeField] private UILabel _MessageLabel;
	[SerializeField] private UILabel _CreditsLabel;
	[SerializeField] private UILabel _KeysLabel;
	[SerializeField] private UILabel _EggsLabel;
	[SerializeField] private UILabel _PowerupsLabel;
    [SerializeField] private GameObject _VipNotification;
    [SerializeField] private GameObject _FreeEggNotification;

	[SerializeField] private UILabel _ButtonLabel;

	private int _CreditsAmount = 0;
	private int _KeysAmount = 0;
	private int _EggsAmount = 0;
	private int _PowerupsAmount = 0;
	
	// position utilities
	private bool[] occupiedPositions = new bool[4];

	private static ItemsGrantedWindow _Instance = null;
	/// <summary>
	/// Looked up through the popup manager on first use and cached afterwards.
	/// </summary>
	private static ItemsGrantedWindow Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = ConnectionlessPopupManager.GetWindow<ItemsGrantedWindow>();
			}
			
			return _Instance;
		}
	}
	
	private string defaultMessageLocKey = "YOU_HAVE_EARNED";
	/// <summary>
	/// Localized YOU_HAVE_EARNED text, used by the overloads that take no message.
	/// </summary>
	private string defaultMessage
	{
		get
		{
			return Localization.Localize(defaultMessageLocKey);
		}
	}
	
	#region Public calls
	// Only Credits
	public static void Show(int creditsAmt)
	{
		Instance.DoShow(creditsAmt);
	}

	/// <summary>
	/// Only this overload sets the button label, from the localization key localizedText; the
	/// others keep whatever label it last had.
	/// </summary>
	public static void Show(string message, int creditsAmt, string localizedText = "collect")
	{

		Instance._ButtonLabel.text = Localization.Localize(localizedText);

		Instance.DoShow(
				message,
				creditsAmt,
				0,
				0,
				0);
	}
	
	// Only Credits, Keys, Eggs, Powerups
	public static void Show(int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt)
	{
		Instance.DoShow(creditsAmt, keysAmt, eggsAmt, powerupsAmt);
	}
	
	public static void Show(int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, bool vipApplied, bool freeEgg)
	{
		Instance.DoShow(creditsAmt, keysAmt, eggsAmt, powerupsAmt, vipApplied, freeEgg);
	}

    public static void Show(string message, int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, bool vipApplied, bool freeEgg)
    {
        Instance.DoShow(message, creditsAmt, keysAmt, eggsAmt, powerupsAmt, vipApplied, freeEgg);
    }

	public static void Show(string message, int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt)
	{
		Instance.DoShow(message, creditsAmt, keysAmt, eggsAmt, powerupsAmt);
	}
	
	#endregion
	
	#region Internal Do calls
	
	// Only Credits
	private void DoShow(int creditsAmt)
	{
		_MessageLabel.text = defaultMessage;
		CreditsAmount = creditsAmt;
		KeysAmount = 0;
		EggsAmount = 0;
		PowerupsAmount = 0;

        NGUITools.SetActive(_VipNotification, false);
        NGUITools.SetActive(_FreeEggNotification, false);

		ShowWindow();
	}
	
	private void DoShow(string message, int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt)
	{
		_MessageLabel.text = message;
		CreditsAmount = creditsAmt;
		KeysAmount = keysAmt;
		EggsAmount = eggsAmt;
		PowerupsAmount = powerupsAmt;

        NGUITools.SetActive(_VipNotification, false);
        NGUITools.SetActive(_FreeEggNotification, false);

		ShowWindow();
	}
	
	// Only Credits, Keys, Eggs, Powerups
	private void DoShow(int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt)
	{
		_MessageLabel.text = defaultMessage;
		CreditsAmount = creditsAmt;
		KeysAmount = keysAmt;
		EggsAmount = eggsAmt;
		PowerupsAmount = powerupsAmt;

        NGUITools.SetActive(_VipNotification, false);
        NGUITools.SetActive(_FreeEggNotification, false);

		ShowWindow();
	}

    private void DoShow(int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, bool vipApplied, bool freeEgg)
    {
        _MessageLabel.text = defaultMessage;
        CreditsAmount = creditsAmt;
        KeysAmount = keysAmt;
        EggsAmount = eggsAmt;
        PowerupsAmount = powerupsAmt;

        // The VIP notice needs credits to show and the free-egg notice needs eggs, whatever the
        // flags say.
        NGUITools.SetActive(_VipNotification, vipApplied && CreditsAmount > 0);
        NGUITools.SetActive(_FreeEggNotification, freeEgg && EggsAmount > 0);

        ShowWindow();
    }

    private void DoShow(string message, int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, bool vipApplied, bool freeEgg)
    {
        _MessageLabel.text = message;
        CreditsAmount = creditsAmt;
        KeysAmount = keysAmt;
        EggsAmount = eggsAmt;
        PowerupsAmount = powerupsAmt;

        NGUITools.SetActive(_VipNotification, vipApplied && CreditsAmount > 0);
        NGUITools.SetActive(_FreeEggNotification, freeEgg && EggsAmount > 0);

        ShowWindow();
    }

	#endregion
	
	#region Position Maintenance
	
	/// <summary>
	/// Counts the earlier rows, those with a smaller default index, that hold a positive amount,
	/// and so gives the slot for this row. With no credits, 3 keys and 2 eggs, keys get slot 0 and
	/// eggs slot 1.
	/// </summary>
	private int GetFirstUnoccupiedIndex(int defaultIndex)
	{
		// Check all items that appear before the one we're working with.
		// If those items exist, then this items Y position must be adjusted to account for that.
		
		int index = 0;
		if (CreditsAmount > 0 && 0 < defaultIndex)
		{
			index++;
		}
		if (KeysAmount > 0 && 1 < defaultIndex)
		{
			index++;
		}
		if (EggsAmount > 0 && 2 < defaultIndex)
		{
			index++;
		}
		if (PowerupsAmount > 0 && 3 < defaultIndex)
		{
			index++;
		}
		
		return index;
	}
	
	#endregion
	
	private void ShowWindow()
	{
		// CollectButtonPressed removes these deductions using the amounts stored at that time, so
		// both calls must see the same values.
		PlayerStatsUIDeductibles.AddCreditsDeduction(CreditsAmount);
		PlayerStatsUIDeductibles.AddKeysDeduction(KeysAmount);

		NGUITools.SetActive(Window, true);
	}

	private void Start()
	{
	}

	public void CollectButtonPressed()
	{
		PlayerStatsUIDeductibles.RemoveCreditsDeduction(CreditsAmount);
		PlayerStatsUIDeductibles.RemoveKeysDeduction(KeysAmount);
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}

	// Getters and Setters
	
	private int CreditsAmount
	{
		get
		{
			return _CreditsAmount;
		}
		
		set
		{
			_CreditsAmount = value;
			
			// Zero or negative amounts hide the whole row, which is the label's parent object.
			if (_CreditsAmount <= 0)
			{
				NGUITools.SetActive(_CreditsLabel.transform.parent.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(_CreditsLabel.transform.parent.gameObject, true);
				// Amounts are shown with a plus sign and no thousands separators.
				_CreditsLabel.text = "+" + _CreditsAmount.ToString();
				// Credits take the first slot because no row comes before them.
				_CreditsLabel.transform.parent.localPosition = GroupPositions[0]; // show at the top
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
			
			if (_KeysAmount <= 0)
			{
				NGUITools.SetActive(_KeysLabel.transform.parent.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(_KeysLabel.transform.parent.gameObject, true);
				_KeysLabel.text = "+" + _KeysAmount.ToString();
				// Keys sit below credits only when credits are shown; this reads CreditsAmount, so
				// credits must be assigned first, as every DoShow does.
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
			
			if (_EggsAmount <= 0)
			{
				NGUITools.SetActive(_EggsLabel.transform.parent.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(_EggsLabel.transform.parent.gameObject, true);
				_EggsLabel.text = "+" + _EggsAmount.ToString();
				// Eggs move up one slot for each of credits and keys that is absent.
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
			
			if (_PowerupsAmount <= 0)
			{
				NGUITools.SetActive(_PowerupsLabel.transform.parent.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(_PowerupsLabel.transform.parent.gameObject, true);
				_PowerupsLabel.text = "+" + _PowerupsAmount.ToString();
				// Powerups take the slot after however many of the three earlier rows are shown.
				_PowerupsLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(3)];
			}
		}
	}
}
