/*
 * Price tables per character rank, read by index. CharacterResourceList holds one
 * CharacterLevelResource per rank, and each of those holds a list of rows with upgrade, XP and
 * frame prices. Each getter maps a rank to a list position, clamps the row index to the last row
 * and returns one column of that row.
 */
using System;
using UnityEngine;

namespace Quanenex
{
	[Serializable]
	public class CharacterLevelResourceItem
	{
		public int UpgradePrice;

		public int XpPrice;

		public int FramePrice;
	}

	[Serializable]
	public class CharacterLevelResource
	{
		public CharacterRank Rank;
		public System.Collections.Generic.List<CharacterLevelResourceItem> TheResource = new System.Collections.Generic.List<CharacterLevelResourceItem> ();
	}

	public class CharacterResourceList:BaseClass
	{
		public System.Collections.Generic.List<CharacterLevelResource> CharacterLevelResources = new System.Collections.Generic.List<CharacterLevelResource> ();

		public int GetCardUpgradePrice (CharacterRank _rank, int _level)
		{

			int total = 0;

			// The rank picks a list position rather than matching the Rank field: Alpha 1, Beta 2,
			// Omega 3, and any other rank 0. The list order must follow this mapping.
			int lclRank = 0;
			switch (_rank) {
			case CharacterRank.Beta:
				{
					lclRank = 2;
				}
				break;
			case CharacterRank.Alpha:
				{
					lclRank = 1;
				}
				break;
			case CharacterRank.Omega:
				{
					lclRank = 3;
				}
				break;
			default:
				{
					lclRank = 0;
				}
				break;
			}
			// Rows at or past the end fall back to the last row, so with 10 rows, level 12 reads
			// row 9.
			if (_level >= CharacterLevelResources [lclRank].TheResource.Count) {
				_level = CharacterLevelResources [lclRank].TheResource.Count - 1;
			}
			total += CharacterLevelResources [lclRank].TheResource [_level].UpgradePrice;
			return total;
		}

		/// <summary>
		/// Reads the FramePrice column, the same one GetCardFramePrice reads, so both return the
		/// same value for the same rank and index.
		/// </summary>
		public int GetCardUpgradePriceFrame (CharacterRank _rank, int _level)
		{

			int total = 0;

			int lclRank = 0;
			switch (_rank) {
			case CharacterRank.Beta:
				{
					lclRank = 2;
				}
				break;
			case CharacterRank.Alpha:
				{
					lclRank = 1;
				}
				break;
			case CharacterRank.Omega:
				{
					lclRank = 3;
				}
				break;
			default:
				{
					lclRank = 0;
				}
				break;
			}
			if (_level >= CharacterLevelResources [lclRank].TheResource.Count) {
				_level = CharacterLevelResources [lclRank].TheResource.Count - 1;
			}
			total += CharacterLevelResources [lclRank].TheResource [_level].FramePrice;
			return total;
		}

		/// <summary>
		/// Here the buy count, not the level, chooses the row, and it is clamped the same way.
		/// </summary>
		public int GetCardFramePrice (CharacterRank _rank, int _buyCount)
		{

			int total = 0;

			int lclRank = 0;
			switch (_rank) {
			case CharacterRank.Beta:
				{
					lclRank = 2;
				}
				break;
			case CharacterRank.Alpha:
				{
					lclRank = 1;
				}
				break;
			case CharacterRank.Omega:
				{
					lclRank = 3;
				}
				break;
			default:
				{
					lclRank = 0;
				}
				break;
			}
			if (_buyCount >= CharacterLevelResources [lclRank].TheResource.Count) {
				_buyCount = CharacterLevelResources [lclRank].TheResource.Count - 1;
			}
			total += CharacterLevelResources [lclRank].TheResource [_buyCount].FramePrice;
			return total;
		}

		public int GetCardXpPrice (CharacterRank _rank, int _level)
		{
			int total = 0;

			int lclRank = 0;
			switch (_rank) {
			case CharacterRank.Beta:
				{
					lclRank = 2;
				}
				break;
			case CharacterRank.Alpha:
				{
					lclRank = 1;
				}
				break;
			case CharacterRank.Omega:
				{
					lclRank = 3;
				}
				break;
			default:
				{
					lclRank = 0;
				}
				break;
			}
			if (_level >= CharacterLevelResources [lclRank].TheResource.Count) {
				_level = CharacterLevelResources [lclRank].TheResource.Count - 1;
			}
			total += CharacterLevelResources [lclRank].TheResource [_level].XpPrice;
			return total;
		}
	}
}
