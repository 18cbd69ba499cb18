/*
 * Serializable data holders for PVP: a player's own PVP record, league definitions with their
 * ranked entries, and an opponent profile with up to six character slots. They hold no behaviour
 * beyond constructors that fill fields. PVPDetailPlayerUI reads PVPUserData to build its teammate
 * cards, and treats a null or empty character ID as an empty slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Quanenex{
	[Serializable]
	public class PVPData{
		public string UserID;
		public string ConsoleID;
		public string UserName;
		public int UserWin;
		public int UserRank;
		/// <summary>
		/// Marked obsolete, yet the constructor still sets it to 60, so it reads 60 unless
		/// something overwrites it.
		/// </summary>
		[Obsolete("Use PVP Reward List Instead")]
		public int UserNextRewardWin;

		public List<string> PVPRewardedID = new List<string>();
		
		/// <summary>
		/// Starts a fresh record with empty strings rather than null, and with zero wins and rank.
		/// </summary>
		public PVPData(){
			UserID = string.Empty;
			ConsoleID = string.Empty;
			UserName = string.Empty;
			UserWin = 0;
			UserRank = 0;
			UserNextRewardWin = 60;
		}
	}

	[Serializable]
	public class PVPLeagueData{
		public string id;
		public Sprite LeagueIconSprite;
		public int MinWin;
		public int MaxWin;
		public string LeagueDummyData;
		public List<LeagueItemData> LeagueDatas = new List<LeagueItemData>();
	}

	[Serializable]
	public class LeagueItemData{
		public string UserID;
		public string UserName;
		public int Win;

		public LeagueItemData(string _id, string _name, int _win){
			UserID = _id;
			UserName = _name;
			Win = _win;
		}
	}

	[Serializable]
	public class PVPUserData{
		public string UserID;
		public string UserName;
		public int Level;
		public int Win;

		public string Character1ID;
		public int Character1Level;

		public string Character2ID;
		public int Character2Level;

		public string Character3ID;
		public int Character3Level;

		public string Character4ID;
		public int Character4Level;

		public string Character5ID;
		public int Character5Level;

		public string Character6ID;
		public int Character6Level;

		/// <summary>
		/// Each character slot pairs an ID with a level; pass null or an empty ID for a slot the
		/// detail panel should hide.
		/// </summary>
		public PVPUserData(string _id, string _name, int _level, int _win, string _c1i, int _c1l, string _c2i, int _c2l, string _c3i, int _c3l, string _c4i, int _c4l, string _c5i, int _c5l, string _c6i, int _c6l){
			UserID = _id;
			UserName = _name;
			Level = _level;
			Win = _win;

			Character1ID = _c1i;
			Character1Level = _c1l;
			Character2ID = _c2i;
			Character2Level = _c2l;
			Character3ID = _c3i;
			Character3Level = _c3l;
			Character4ID = _c4i;
			Character4Level = _c4l;
			Character5ID = _c5i;
			Character5Level = _c5l;
			Character6ID = _c6i;
			Character6Level = _c6l;
		}

	}
}
