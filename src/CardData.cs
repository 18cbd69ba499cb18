/*
 * Serializable card record: type, ID, Currency level (starts 1) and stock (starts 0), XP, buy
 * count.
 */
using System;
using UnityEngine;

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
