using System;
using UnityEngine;

/// <summary>
/// Level starts at 1 and stock at 0; both are held as Currency.
/// </summary>
[System.Serializable]
public class CardData
{
	public CardType CardType;
	public string CardID;
	public Currency CardLevel = new Currency(1);
	public Currency CardStock = new Currency(0);

	public int CardXP;

	public int CardStockBuyCount;
}
