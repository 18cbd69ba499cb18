/*
 * Holds one card reward entry, which CharacterCardRewardUIItem reads to fill a tile.
 */
namespace Quanenex
{
	using System;
	using UnityEngine;

	[Serializable]
	public class CardRewardData
	{
        public CardData CardData;
		public int AdditionalStock;
		public bool NewCard;
    }
}
