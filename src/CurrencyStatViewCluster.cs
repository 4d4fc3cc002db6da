/*
 * Serializes a UISetup that holds a CurrencyStatView prefab field for a cluster of currency views.
 */
using UnityEngine;

public class CurrencyStatViewCluster : MonoBehaviour {

	[System.Serializable]
	public class UISetup {
		CurrencyStatView currencyStatViewPrefab;
	}

	[SerializeField] private UISetup UI;

	void Start ()
	{
	}

	void CreateStats()
	{
	}

}
