/*
 * ScriptableObject for one stage: its ID and neighbour IDs, enemy and power settings, battle
 * environment, rewards, drop options and a card list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Quanenex
{
	public class StageResourceData:ScriptableObject
	{
		[Header("Values")]
		public string ID;
		/// <summary>
		/// Stages link to each other by string ID, the same ID that StageResourceList.GetStageData
		/// matches.
		/// </summary>
		public string PreviousStageID;
		public string NextStageID;
		public string EnemyName;
		public int EnemyLevel;
		public int MaxCard, MinPower, MaxPower;
		public BattleEnvirontment Environtment;
		[Header("Reward")]
		public string RewardCardID;
		public CardType RewardCardType;
		public int FirstTimeFrame, SecondTimeFrame, FirstTimeCoins, SecondTimeCoins;
		public int Experience, Gems;

		[Header("Drop Item")]
		public bool DropCoin;
		public int CoinMin, CoinMax, CoinShow;
		public bool DropGem;
		public int GemMin, GemMax, GemShow;
		public bool DropBuffHeal;
		public bool DropBuffIncreaseDamage;
		public bool DropBuffStunEnemies;
		public bool DropBuffReduceDamageEnemies;
		public bool DropBuffSlowDownMove;

		[Header("Calculated Value")]
		public System.Collections.Generic.List<CardData> Cards;
	}
}
