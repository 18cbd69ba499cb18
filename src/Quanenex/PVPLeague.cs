/*
 * Holds one league block's UI references and state: id, name, open flag, icon, texts, content
 * area, toggle button and row items, with no behaviour.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex{
	public class PVPLeague : BaseClass{
		public string id;
		public string leagueName;
		public bool Opened;
		public Image LeagueIcon;
		public Text LeagueName;
		public Text LeagueWinCount;
		public RectTransform LeagueContent;
		public UnityEngine.UI.Button ShowLeagueContentBtn;
		public List<PVPLeagueItem> LeagueContentItem = new List<PVPLeagueItem>();
	}
}
