using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store's settings for the game: the kinds of goods it sells (availablePurchases) and the
/// currency's look (CurrencyTheme, the GameCurrencyTheme asset at the path the settings name; a
/// default theme where the game ships none).
/// </summary>
public class StoreConfig
{
	public readonly List<Consumable> availablePurchases = new List<Consumable>();

	private string currencyThemePath;
	private GameCurrencyTheme currencyTheme;

	public StoreConfig(Config config)
	{
		foreach (string kind in config.List("availablePurchases"))
		{
			availablePurchases.Add((Consumable)Enum.Parse(typeof(Consumable), kind));
		}
		currencyThemePath = config.Read("currencyTheme");
	}

	public GameCurrencyTheme CurrencyTheme
	{
		get
		{
			if (currencyTheme == null)
			{
				currencyTheme = Resources.Load(currencyThemePath, typeof(GameCurrencyTheme)) as GameCurrencyTheme;
				if (currencyTheme == null)
				{
					currencyTheme = ScriptableObject.CreateInstance<GameCurrencyTheme>();
				}
			}
			return currencyTheme;
		}
	}
}
