/*
 * Keeps the player's PVP profile in the save data in step with a remote PVP server, and turns the
 * server's replies into league boards, opponent details and battle setups. Each server call pairs
 * a public starter, which stores the coroutine in a field and starts it, with a private coroutine
 * that posts a WWWForm, waits for the reply and treats an empty body or the text "0" as failure.
 * The update, inventory and win-count calls also schedule a seven-second Invoke of a timeout
 * method, which stops the stored coroutine and reports false; the coroutine cancels that Invoke
 * once it handles the reply itself. updateUserData stores the server's status value as UserID, and
 * every later call sends UserID as referal_id, so that call must succeed before the others mean
 * anything. A chest counter and its timestamps in the save data drive the PVP chest progress and
 * the coin bonus cooldown.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

namespace Quanenex
{
	/// <summary>
	/// Server calls run as coroutines started with StartCoroutine, and timeouts are scheduled with
	/// Invoke by method name, so the timeout methods must keep their current names for the timeouts
	/// to fire.
	/// </summary>
	public class PVPManager : BaseClass
	{
		[SerializeField]
		public PVPData PVPData
		{
			// Creates the PVP record in the save data on first read, so code reading through this
			// property never sees null.
			get{
				if (Data.SaveData.PVPData == null) {
					Data.SaveData.PVPData = new PVPData ();
				}

				return Data.SaveData.PVPData;
			}
		}
		/// <summary>
		/// ConsoleID is sent as user_id when registering, while UserID is the id the server returns
		/// and is sent as referal_id on every other call.
		/// </summary>
		public string UserConsoleID{ get{ return PVPData.ConsoleID; } set{ PVPData.ConsoleID = value; } }
        public string UserID{ get{ return PVPData.UserID; } set{ PVPData.UserID = value; } }
		/// <summary>
		/// These properties go straight to Data.SaveData.PVPData without the lazy creation above,
		/// so they assume the record already exists, for example after PVPData or updateUserData
		/// has run.
		/// </summary>
		public string UserName{ get { return Data.SaveData.PVPData.UserName; } set { Data.SaveData.PVPData.UserName = value; } }
		public int UserWin{ get { return Data.SaveData.PVPData.UserWin; } set { Data.SaveData.PVPData.UserWin = value; } }
		public int UserRank{ get { return Data.SaveData.PVPData.UserRank; } set { Data.SaveData.PVPData.UserRank = value; } }
		public int UserNextRewardWin{ get { return Data.SaveData.PVPData.UserNextRewardWin; } set { Data.SaveData.PVPData.UserNextRewardWin = value; } }

		/// <summary>
		/// Chest progress stored in the save data; increasePVPChestCounter keeps it between 0 and
		/// 9.
		/// </summary>
		public int PVPChestCounter { get { return Data.SaveData.pvpChestCounter; } set { Data.SaveData.pvpChestCounter = value; } }

		/// <summary>
		/// Every endpoint below is this base path plus an action name, and each is called by
		/// POSTing form fields.
		/// </summary>
		public const string PVP_BASE_URL = "http://game1.pvpserver.example/robotevolve/PVP/";
		public const string PVP_UPDATE_USER_DATA = PVP_BASE_URL + "updateUserData";
		public const string PVP_UPDATE_User_INVENTORY = PVP_BASE_URL + "updateUserInventory";
		public const string PVP_GET_USER_WIN = PVP_BASE_URL + "getUserWin";
		public const string PVP_GET_LEAGUE_LIST = PVP_BASE_URL + "getLeagueList";
        public const string PVP_GET_USER_INVENTORY = PVP_BASE_URL + "getUserInventory";
		public const string PVP_GET_RANDOM_USER = PVP_BASE_URL + "getRandomPlayer";
		public const string PVP_REPORT_USER_WIN = PVP_BASE_URL + "reportUserWin";
		public const string PVP_REPORT_USER_LOSE = PVP_BASE_URL + "reportUserLost";
        public const string PVP_REPORT_USER_CANCEL_PVP = PVP_BASE_URL + "reportUserCancelPVP";

        /// <summary>
        /// Pool of arenas from which GetStageDataFromPVP picks one at random for each battle.
        /// </summary>
        public BattleEnvirontment[] PVPBattleEnvirontment;
		[HideInInspector]
		public PVPUserData CurrentPVPEnemyData;
		[Header("League")]
		public List<PVPLeagueData> LeagueData;
		[Header("Testing Value")]
		public string DummyUserID;
        public string GetUserWinTestData;
        public string GetUserInventoryTestData;


		// IEnumerator
		public IEnumerator UpdateUserDataFunction;
		public IEnumerator updateUserInventoryFunction;
		public IEnumerator GetUserWinFunction;
		public IEnumerator GetLeagueListFunction;
		public IEnumerator GetUserDetailFunction;
		public IEnumerator GetRandomUserFunction;
		public IEnumerator ReportUserWinFunction;
		public IEnumerator ReportUserLoseFunction;
        public IEnumerator ReportUserCancelPVPFunction;
		bool WaitTimeout;
		IEnumerator GetRandomNameFunction;

		public int PVPChestCoinBonusCooldownTime;

		/// <summary>
		/// Card slots filled by GetStageDataFromPVP. Every call writes into these same six objects,
		/// so the cards in a StageResourceData from an earlier call change when the next call runs.
		/// </summary>
		CardData Char1Data = new CardData();
		CardData Char2Data = new CardData();
		CardData Char3Data = new CardData();
		CardData Char4Data = new CardData();
		CardData Char5Data = new CardData();
		CardData Char6Data = new CardData();

        /// <summary>
        /// One zero value shared as the stock of every opponent card.
        /// </summary>
        Currency ZeroCurrency = new Currency(0);

		/// <summary>
		/// Each completion event is raised with true on success, and with false on a failed reply
		/// or when the timeout stops the request.
		/// </summary>
		public delegate void UpdateUserDataComplete (bool complete);
		public event UpdateUserDataComplete OnUpdateUserDataComplete;
		public delegate void UpdateUserInventoryComplete (bool complete);
		public event UpdateUserInventoryComplete OnUpdateUserInventoryComplete;
		public delegate void GetUserWinComplete (bool complete);
		public event GetUserWinComplete OnGetUserWinComplete;

		public void DoStart(){
			
		}

		/// <summary>
		/// The result comes only through OnUpdateUserDataComplete, so subscribe before calling.
		/// </summary>
		public void UpdateUserData()
		{
			UpdateUserDataFunction = updateUserData ();
			StartCoroutine (UpdateUserDataFunction);
		}
		/// <summary>
		/// Called by name through Invoke seven seconds after the request starts. It stops the
		/// pending coroutine so that a late reply is never handled, then reports false.
		/// </summary>
		public void UpdateUserDataTimeout(){
			if (this.UpdateUserDataFunction != null) {
				StopCoroutine (this.UpdateUserDataFunction);
				if (this.OnUpdateUserDataComplete != null) {
					this.OnUpdateUserDataComplete (false);
				}
			}
		}
		/// <summary>
		/// Registers or refreshes the player on the server with console id, name, level and current
		/// UserID. It then stores the status field of the reply as the new UserID and saves the
		/// game.
		/// </summary>
		IEnumerator updateUserData()
		{
			if (Data.SaveData.PVPData == null) {
				Data.SaveData.PVPData = new PVPData ();
			}

			string _userName = UserName;
			string _consoleID = UserConsoleID;
			string _userID = UserID;
			// DisplayLong of the player level is cast to int for the form field.
			int _level = (int)Data.SaveData.PlayerLevel.DisplayLong;
			WWWForm updateDataForm = new WWWForm ();
			updateDataForm.AddField ("user_id", _consoleID);
			updateDataForm.AddField ("user_name", _userName);
			updateDataForm.AddField ("level", _level);
			updateDataForm.AddField ("referal_id", _userID);
			WWW updateDataStream = new WWW (PVP_UPDATE_USER_DATA, updateDataForm);
			// Scheduled right after the request is created, so the seven seconds cover the whole
			// network wait.
			Invoke ("UpdateUserDataTimeout", 7);
			yield return updateDataStream;
			string returnData = updateDataStream.text;

			// The server signals failure with an empty body or the text 0; anything else is parsed
			// as JSON.
			if (returnData != string.Empty && returnData != null && returnData!="0") {
				var N = JSON.Parse (returnData);
				string _status = N ["status"];
				// The status value becomes UserID, which later calls send as referal_id; saving
				// right away keeps it across restarts.
				UserID = _status;
				Data.SaveGameData (true, null);
				if (this.OnUpdateUserDataComplete != null) {
					this.OnUpdateUserDataComplete (true);
				}
				// Cancelling the pending timeout stops it from raising a second, false completion
				// after this one.
				CancelInvoke ("UpdateUserDataTimeout");
			} else {
				if (this.OnUpdateUserDataComplete != null) {
					this.OnUpdateUserDataComplete (false);
				}
				CancelInvoke ("UpdateUserDataTimeout");
				Debug.Log ("Stream Failed update user data");
			}
		}

		/// <summary>
		/// The result comes only through OnUpdateUserInventoryComplete.
		/// </summary>
		public void UpdateUserInventory()
		{
			updateUserInventoryFunction = updateUserInventory ();
			StartCoroutine (updateUserInventoryFunction);
		}
		public void UpdateUserInventoryTimeout(){
			if (this.updateUserInventoryFunction != null) {
				StopCoroutine (this.updateUserInventoryFunction);
				if (this.OnUpdateUserInventoryComplete != null) {
					this.OnUpdateUserInventoryComplete (false);
				}
			}
		}
		/// <summary>
		/// Posts the first six party slots with their card levels under the player's referal_id. An
		/// empty slot is sent as an empty id with level 1, and a slot whose card GetCard cannot
		/// find keeps its id but is sent at level 1. Example: a party of two fills character1 and
		/// character2 and sends character3_id to character6_id empty, each with level 1.
		/// </summary>
		IEnumerator updateUserInventory()
		{
			string _refID = UserID;
			string _char1ID = string.Empty;
			int _char1Lvl = 1;
			// Each block reads its slot only when the party is long enough, so a short party never
			// indexes past its end.
			if (Data.SaveData.Party.Count > 0) {
				_char1ID = Data.SaveData.Party [0];
			}
			if (_char1ID != string.Empty) {
				CardData _cardData = Data.SaveData.GetCard (_char1ID);
				if (_cardData != null) {
					_char1Lvl = (int)_cardData.CardLevel.DisplayLong;
				}
			}
			string _char2ID = string.Empty;
			int _char2Lvl = 1;
			if (Data.SaveData.Party.Count > 1) {
				_char2ID = Data.SaveData.Party [1];
			}
			if (_char2ID != string.Empty) {
				CardData _cardData = Data.SaveData.GetCard (_char2ID);
				if (_cardData != null) {
					_char2Lvl = (int)_cardData.CardLevel.DisplayLong;
				}
			}
			string _char3ID = string.Empty;
			int _char3Lvl = 1;
			if (Data.SaveData.Party.Count > 2) {
				_char3ID = Data.SaveData.Party [2];
			}
			if (_char3ID != string.Empty) {
				CardData _cardData = Data.SaveData.GetCard (_char3ID);
				if (_cardData != null) {
					_char3Lvl = (int)_cardData.CardLevel.DisplayLong;
				}
			}
			string _char4ID = string.Empty;
			int _char4Lvl = 1;
			if (Data.SaveData.Party.Count > 3) {
				_char4ID = Data.SaveData.Party [3];
			}
			if (_char4ID != string.Empty) {
				CardData _cardData = Data.SaveData.GetCard (_char4ID);
				if (_cardData != null) {
					_char4Lvl = (int)_cardData.CardLevel.DisplayLong;
				}
			}
			string _char5ID = string.Empty;
			int _char5Lvl = 1;
			if (Data.SaveData.Party.Count > 4) {
				_char5ID = Data.SaveData.Party [4];
			}
			if (_char5ID != string.Empty) {
				CardData _cardData = Data.SaveData.GetCard (_char5ID);
				if (_cardData != null) {
					_char5Lvl = (int)_cardData.CardLevel.DisplayLong;
				}
			}
			string _char6ID = string.Empty;
			int _char6Lvl = 1;
			if (Data.SaveData.Party.Count > 5) {
				_char6ID = Data.SaveData.Party [5];
			}
			if (_char6ID != string.Empty) {
				CardData _cardData = Data.SaveData.GetCard (_char6ID);
				if (_cardData != null) {
					_char6Lvl = (int)_cardData.CardLevel.DisplayLong;
				}
			}
			WWWForm updateInventoryForm = new WWWForm ();
			updateInventoryForm.AddField ("referal_id", _refID);
			updateInventoryForm.AddField ("character1_id", _char1ID);
			updateInventoryForm.AddField ("character1_level", _char1Lvl);
			updateInventoryForm.AddField ("character2_id", _char2ID);
			updateInventoryForm.AddField ("character2_level", _char2Lvl);
			updateInventoryForm.AddField ("character3_id", _char3ID);
			updateInventoryForm.AddField ("character3_level", _char3Lvl);
			updateInventoryForm.AddField ("character4_id", _char4ID);
			updateInventoryForm.AddField ("character4_level", _char4Lvl);
			updateInventoryForm.AddField ("character5_id", _char5ID);
			updateInventoryForm.AddField ("character5_level", _char5Lvl);
			updateInventoryForm.AddField ("character6_id", _char6ID);
			updateInventoryForm.AddField ("character6_level", _char6Lvl);
			WWW updateInventoryStream = new WWW (PVP_UPDATE_User_INVENTORY, updateInventoryForm);
			// Same seven-second timeout pattern as updateUserData.
			Invoke ("UpdateUserInventoryTimeout", 7);
			yield return updateInventoryStream;
			string returnData = updateInventoryStream.text;

			// The reply must pass the transport check and then carry a status other than "0" to
			// count as success.
			if (returnData != string.Empty && returnData != null && returnData!="0") {
				var N = JSON.Parse (returnData);
				string _status = N ["status"];
				if (_status == "0") {
					if (this.OnUpdateUserInventoryComplete != null) {
						this.OnUpdateUserInventoryComplete (false);
					}
					CancelInvoke ("UpdateUserInventoryTimeout");
					Debug.Log ("Stream Failed response user inventory");
				} else {
					if (this.OnUpdateUserInventoryComplete != null) {
						this.OnUpdateUserInventoryComplete (true);
					}
					CancelInvoke ("UpdateUserInventoryTimeout");
				}
			} else {
				if (this.OnUpdateUserInventoryComplete != null) {
					this.OnUpdateUserInventoryComplete (false);
				}
				CancelInvoke ("UpdateUserInventoryTimeout");
				Debug.Log ("Stream Failed user inventory");
			}
		}

		/// <summary>
		/// The result comes only through OnGetUserWinComplete; the fetched count lands in UserWin.
		/// </summary>
		public void GetUserWin()
		{
			GetUserWinFunction = getUserWin();
			StartCoroutine (GetUserWinFunction);
		}
		public void GetuserWinTimeout(){
			if (this.GetUserWinFunction != null) {
				StopCoroutine (this.GetUserWinFunction);
				if (this.OnGetUserWinComplete != null) {
					this.OnGetUserWinComplete (false);
				}
			}
		}
		/// <summary>
		/// Fetches this player's win count from the server and overwrites the local UserWin with
		/// it.
		/// </summary>
		IEnumerator getUserWin()
		{
			string _refID = UserID;
			WWWForm userWinForm = new WWWForm ();
			userWinForm.AddField ("referal_id", _refID);
			WWW userWinStream = new WWW (PVP_GET_USER_WIN, userWinForm);
			Invoke ("GetuserWinTimeout", 7);
			yield return userWinStream;
			string returnData = userWinStream.text;

            if (returnData != string.Empty && returnData != null && returnData != "0")
            {
				var N = JSON.Parse (returnData);
				int _win = N ["win"].AsInt;
				UserWin = _win;
				if (this.OnGetUserWinComplete != null) {
					this.OnGetUserWinComplete (true);
				}
				CancelInvoke ("GetuserWinTimeout");
			} else {
				if (this.OnGetUserWinComplete != null) {
					this.OnGetUserWinComplete (false);
				}
				CancelInvoke ("GetuserWinTimeout");
				Debug.Log ("Stream Failed get user win");
			}
		}

		/// <summary>
		/// Picks the league whose inclusive MinWin to MaxWin range holds the player's win count and
		/// loads it with centering on. A negative count is first stored back as 0. The loop keeps
		/// the last match, so with leagues 0–10 and 10–20 a player on 10 wins lands in the second.
		/// When no range matches, the index stays -1 and getLeagueList stops at once without
		/// calling onComplete.
		/// </summary>
		public void GetLeagueListByPlayerWin(Action onComplete = null)
		{
			int _index = -1;
			Debug.Log ("User Win Sebelum : " + UserWin);
			if (UserWin <= 0) {
				UserWin = 0;
			}
			Debug.Log ("User Win Sesudah : " + UserWin);
			for (int i = 0; i < LeagueData.Count; i++) {
				if (UserWin >= LeagueData [i].MinWin && UserWin <= LeagueData [i].MaxWin) {
					_index = i;
				}
			}
			GetLeagueList (_index, true, onComplete);
		}
		/// <summary>
		/// Looks a league up by id. An unknown id makes FindIndex return -1, which getLeagueList
		/// treats as nothing to load; centering is always off here.
		/// </summary>
		public void GetLeagueList(string _id, Action onComplete = null)
		{
			Debug.Log ("GetLeagueList 1");
			int _index = LeagueData.FindIndex(l=>l.id == _id);
			GetLeagueListFunction = getLeagueList (_index, false, onComplete);
			StartCoroutine (GetLeagueListFunction);
		}
		public void GetLeagueList(int _index, bool _canCenter = false, Action onComplete = null)
		{
			Debug.Log ("GetLeagueList 2");
			GetLeagueListFunction = getLeagueList (_index, _canCenter, onComplete);
			StartCoroutine (GetLeagueListFunction);
		}
		/// <summary>
		/// Orders league entries by descending wins: for wins 5 and 8 it returns 8.CompareTo(5),
		/// which is 1, so the 8-win entry sorts first.
		/// </summary>
		int SortLeagueDataByWin(LeagueItemData _l1, LeagueItemData _l2)
		{
			return _l2.Win.CompareTo(_l1.Win);
		}
		/// <summary>
		/// Downloads every player whose wins fall in the league's range, replaces that league's
		/// cached list, sorts it and hands it to the PVP UI. No timeout is scheduled here, and
		/// onComplete runs only on success.
		/// </summary>
		IEnumerator getLeagueList(int _index, bool _canCenter = false, Action onComplete = null){
			if (_index < 0) {
				yield break;
			}
			Debug.Log ("Index : " + _index);
			Debug.Log ("Count index League Data : " + LeagueData.Count);
            int _min = LeagueData [_index].MinWin;
			int _max = LeagueData [_index].MaxWin;
			WWWForm leagueListForm = new WWWForm ();
			leagueListForm.AddField ("min", _min);
			leagueListForm.AddField ("max", _max);
			WWW leagueListStream = new WWW (PVP_GET_LEAGUE_LIST, leagueListForm);
			yield return leagueListStream;
			string returnData = leagueListStream.text;
			// Beyond the usual failure replies, the bodies null and nullnull also count as
			// failure; those two mean the league is empty and show a localized notice, while the
			// other failures only log.
			if (returnData != string.Empty && returnData != null && returnData != "0" && returnData != "nullnull" && returnData != "null") {
				var N = JSON.Parse (returnData).AsArray;
				// Clearing before refilling leaves the cache holding exactly the latest reply.
				LeagueData [_index].LeagueDatas.Clear ();
				for (int i = 0; i < N.Count; i++) {
					LeagueItemData _league = new LeagueItemData(N[i]["referal_id"], N[i]["user_name"], N[i]["win"].AsInt);
					LeagueData [_index].LeagueDatas.Add (_league);
				}
				LeagueData [_index].LeagueDatas.Sort (SortLeagueDataByWin);
				UI.PVPUI.RenderLeagueItem (LeagueData [_index].id, _index, LeagueData [_index].LeagueDatas, _canCenter);
				if (onComplete != null) {
					onComplete ();
				}
			}else{
                if (returnData == "nullnull" || returnData == "null")
                {
                    Notif.ShowNotification(Language.GetLocalizedText("nooneleague"), 1);
                }

				Debug.Log ("Stream Failed sort league");
			}
		}

		/// <summary>
		/// Fetches another player's profile and team by their referal_id and opens the player
		/// detail panel. Failures are only logged, and nothing is reported to the caller.
		/// </summary>
		public void GetUserDetail(string _userID)
		{
			GetUserDetailFunction = getUserDetail(_userID);
			StartCoroutine (GetUserDetailFunction);
		}
		IEnumerator getUserDetail(string _userID)
		{
			WWWForm userDetailForm = new WWWForm ();
			userDetailForm.AddField ("referal_id", _userID);
			WWW userDetailStream = new WWW (PVP_GET_USER_INVENTORY, userDetailForm);
			yield return userDetailStream;
			string returnData = userDetailStream.text;
			if (returnData != string.Empty && returnData != null && returnData != "0" && returnData != "null") {
				var N = JSON.Parse (returnData);
				// Arguments follow the PVPUserData constructor's order: id, name, level, wins,
				// then six pairs of character id and level.
				PVPUserData _data = new PVPUserData (
					N["referal_id"], 
					N["user_name"],
					N["level"].AsInt, 
					N["win"].AsInt, 
					N["character1_id"],
					N["character1_level"].AsInt,
					N["character2_id"], 
					N["character2_level"].AsInt,
					N["character3_id"],
					N["character3_level"].AsInt,
					N["character4_id"],
					N["character4_level"].AsInt,
					N["character5_id"],
					N["character5_level"].AsInt,
					N["character6_id"],
					N["character6_level"].AsInt);
				UI.PVPUI.PlayerDetail.OpenPanel (_data);
			} else {
				Debug.Log ("Stream Failed Get User Detail");
			}
		}

		/// <summary>
		/// Builds a battle against the given opponent, with fixed rewards of 20 experience and 20
		/// coins for both the first and second time, frames of 3, a random arena, and one card for
		/// each non-empty character slot in slot order.
		/// </summary>
		public StageResourceData GetStageDataFromPVP(PVPUserData _data)
		{
			StageResourceData _resource = new StageResourceData ();

			_resource.ID = "PVP";
			_resource.EnemyName = _data.UserName;
			_resource.EnemyLevel = _data.Level;
			// Random.Range with int arguments leaves out the upper bound, so any index from 0 to
			// Length-1 can be chosen; PVPBattleEnvirontment must hold at least one entry.
			_resource.Environtment = PVPBattleEnvirontment [UnityEngine.Random.Range (0, PVPBattleEnvirontment.Length)];
			_resource.Experience = 20;
			_resource.FirstTimeCoins = 20;
			_resource.FirstTimeFrame = 3;
			_resource.SecondTimeCoins = 20;
			_resource.SecondTimeFrame = 3;

			_resource.Cards = new List<CardData> ();
			// A slot is skipped when its id is null or empty, so an opponent with three characters
			// gives three cards. An id that GetCharacterResource finds becomes a Character card,
			// and any other id becomes a Spell card.
			if (_data.Character1ID != string.Empty && _data.Character1ID != null) {
				Char1Data.CardID = _data.Character1ID;
				Char1Data.CardLevel = new Currency (_data.Character1Level);
				// Opponent cards carry zero stock and a buy count of zero; only id, level and type
				// come from the server data.
				Char1Data.CardStock = ZeroCurrency;
				Char1Data.CardStockBuyCount = 0;
                if (Resources.GetCharacterResource(Char1Data.CardID) != null)
                {
					Char1Data.CardType = CardType.Character;
				} else {
					Char1Data.CardType = CardType.Spell;
				}
				_resource.Cards.Add (Char1Data);
			}
			if (_data.Character2ID != string.Empty && _data.Character2ID != null) {
				Char2Data.CardID = _data.Character2ID;
				Char2Data.CardLevel = new Currency (_data.Character2Level);
				Char2Data.CardStock = ZeroCurrency;
				Char2Data.CardStockBuyCount = 0;
                if (Resources.GetCharacterResource(Char2Data.CardID) != null)
                {
					Char2Data.CardType = CardType.Character;
				} else {
					Char2Data.CardType = CardType.Spell;
				}
				_resource.Cards.Add (Char2Data);
			}
			if (_data.Character3ID != string.Empty && _data.Character3ID != null) {
				Char3Data.CardID = _data.Character3ID;
				Char3Data.CardLevel = new Currency (_data.Character3Level);
				Char3Data.CardStock = ZeroCurrency;
				Char3Data.CardStockBuyCount = 0;
                if (Resources.GetCharacterResource(Char3Data.CardID) != null)
                {
					Char3Data.CardType = CardType.Character;
				} else {
					Char3Data.CardType = CardType.Spell;
				}
				_resource.Cards.Add (Char3Data);
			}
			if (_data.Character4ID != string.Empty && _data.Character4ID != null) {
				Char4Data.CardID = _data.Character4ID;
				Char4Data.CardLevel = new Currency (_data.Character4Level);
				Char4Data.CardStock = ZeroCurrency;
				Char4Data.CardStockBuyCount = 0;
                if (Resources.GetCharacterResource(Char4Data.CardID) != null)
                {
					Char4Data.CardType = CardType.Character;
				} else {
					Char4Data.CardType = CardType.Spell;
				}
				_resource.Cards.Add (Char4Data);
			}
			if (_data.Character5ID != string.Empty && _data.Character5ID != null) {
				Char5Data.CardID = _data.Character5ID;
				Char5Data.CardLevel = new Currency (_data.Character5Level);
				Char5Data.CardStock = ZeroCurrency;
				Char5Data.CardStockBuyCount = 0;
                if (Resources.GetCharacterResource(Char5Data.CardID) != null)
                {
					Char5Data.CardType = CardType.Character;
				} else {
					Char5Data.CardType = CardType.Spell;
				}
				_resource.Cards.Add (Char5Data);
			}
			if (_data.Character6ID != string.Empty && _data.Character6ID != null) {
				Char6Data.CardID = _data.Character6ID;
				Char6Data.CardLevel = new Currency (_data.Character6Level);
				Char6Data.CardStock = ZeroCurrency;
				Char6Data.CardStockBuyCount = 0;
                if (Resources.GetCharacterResource(Char6Data.CardID) != null)
                {
					Char6Data.CardType = CardType.Character;
				} else {
					Char6Data.CardType = CardType.Spell;
				}
				_resource.Cards.Add (Char6Data);
			}

			return _resource;
		}
		/// <summary>
		/// The league index must be valid for LeagueData. onComplete receives the opponent, or null
		/// on any failure.
		/// </summary>
		public void GetRandomUser(int _leagueIndex, Action<PVPUserData> onComplete)
		{
			GetRandomUserFunction = getRandomUser(_leagueIndex, onComplete);
			StartCoroutine (GetRandomUserFunction);
		}
		/// <summary>
		/// Asks the server for a random player within the league's win range and sends the player's
		/// own referal_id with the range. No timeout is scheduled, so onComplete waits as long as
		/// the request takes.
		/// </summary>
		IEnumerator getRandomUser(int _leagueIndex, Action<PVPUserData> onComplete)
		{
			int _min = LeagueData [_leagueIndex].MinWin;
			int _max = LeagueData [_leagueIndex].MaxWin;
			WWWForm getRandomUserForm = new WWWForm ();
			getRandomUserForm.AddField ("referal_id", UserID);
			getRandomUserForm.AddField ("min", _min);
			getRandomUserForm.AddField ("max", _max);
			WWW getRandomUserStream = new WWW (PVP_GET_RANDOM_USER, getRandomUserForm);
			yield return getRandomUserStream;
			string returnData = getRandomUserStream.text;
			if (returnData != string.Empty && returnData != null && returnData != "0" && returnData != "null") {
				var N = JSON.Parse (returnData);
				var _data = new PVPUserData(
					N["referal_id"], 
					N["user_name"],
					N["level"].AsInt, 
				    N["win"].AsInt, 
					N["character1_id"],
					N["character1_level"].AsInt,
					N["character2_id"], 
				    N["character2_level"].AsInt,
					N["character3_id"],
				    N["character3_level"].AsInt,
					N["character4_id"],
				    N["character4_level"].AsInt,
					N["character5_id"],
				    N["character5_level"].AsInt,
					N["character6_id"],
				N["character6_level"].AsInt);
				// onComplete is called without a null check, so callers must pass a callback.
				onComplete (_data);
			} else {
				Debug.Log ("Stream Failed Get Random User");
				onComplete (null);
			}
		}

		/// <summary>
		/// Adds one to chest progress up to 9 and stamps the save data when progress reaches 3, 6
		/// or 9. Example: at 2 a call makes it 3 and records the coin chest time. At 9 the value
		/// stays 9, but the card chest time is stamped again on every further call.
		/// </summary>
		public void increasePVPChestCounter()
		{
			if (PVPChestCounter < 9) {
				PVPChestCounter++;
			}

			if(PVPChestCounter == 3)
			{
				// This timestamp is the start of the cooldown that RefreshPVPChestCoinBonus
				// measures.
				Data.SaveData.pvpChestCoinLastActive = System.DateTime.Now;
			}
			if(PVPChestCounter == 6)
			{
				Data.SaveData.pvpChestGemsLastActive = System.DateTime.Now;
			}
			if(PVPChestCounter == 9)
			{
				Data.SaveData.pvpChestCardLastActive = System.DateTime.Now;
			}
		}

		/// <summary>
		/// Only the counter is reset; the three chest timestamps keep their values.
		/// </summary>
		public void resetPVPChestCounter()
		{
            PVPChestCounter = 0;
			Debug.Log("pvp Chest Reset");
		}

		/// <summary>
		/// The outcome is only logged, and callers get no result.
		/// </summary>
		public void ReportUserWin()
		{
			ReportUserWinFunction = reportUserWin ();
			StartCoroutine (ReportUserWinFunction);
		}
		/// <summary>
		/// Reports a win for the player's referal_id. A status other than 1 is logged as a failure,
		/// and the closing log line runs whatever the status is.
		/// </summary>
		IEnumerator reportUserWin(){
			string _refID = UserID;
			WWWForm reportWinForm = new WWWForm ();
			reportWinForm.AddField ("referal_id", _refID);
			WWW reportWinStream = new WWW (PVP_REPORT_USER_WIN, reportWinForm);
			yield return reportWinStream;
			string returnData = reportWinStream.text;
			if (returnData != string.Empty && returnData != null && returnData != "0" && returnData != "null") {
				var N = JSON.Parse (returnData);
				string _status = N ["status"];
				if (_status != "1") {
					Debug.Log ("Stream Failed response user win");
				}
				Debug.Log ("Berhasil Log Player Win");
			} else {
				Debug.Log ("Stream Failed report user win");
			}
		}

		/// <summary>
		/// The outcome is only logged, and callers get no result.
		/// </summary>
		public void ReportUserLose()
		{
			ReportUserLoseFunction = reportUserLose ();
			StartCoroutine (ReportUserLoseFunction);
		}
		/// <summary>
		/// Reports a loss for the player's referal_id, with the same reply checks as reportUserWin.
		/// </summary>
		IEnumerator reportUserLose(){
			string _refID = UserID;
			WWWForm reportWinForm = new WWWForm ();
			reportWinForm.AddField ("referal_id", _refID);
			WWW reportWinStream = new WWW (PVP_REPORT_USER_LOSE, reportWinForm);
			yield return reportWinStream;
			string returnData = reportWinStream.text;
			if (returnData != string.Empty && returnData != null && returnData != "0" && returnData != "null") {
				var N = JSON.Parse (returnData);
				string _status = N ["status"];
				if (_status != "1") {
					Debug.Log ("Stream Failed response user lose");
				}
			} else {
				Debug.Log ("Stream Failed report user lose");
			}
		}

        /// <summary>
        /// OnComplete runs after the request ends, whether the report succeeded or failed, so the
        /// caller can always move on without being told which.
        /// </summary>
        public void ReportUserCancelPVP(Action OnComplete)
        {
            ReportUserCancelPVPFunction = reportUserCancelPVP(OnComplete);
            StartCoroutine(ReportUserCancelPVPFunction);
        }
        IEnumerator reportUserCancelPVP(Action OnComplete)
        {
            string _refID = UserID;
            WWWForm reportCancelForm = new WWWForm();
            reportCancelForm.AddField("referal_id", _refID);
            WWW reportCancelStream = new WWW(PVP_REPORT_USER_CANCEL_PVP, reportCancelForm);
            yield return reportCancelStream;
            string returnData = reportCancelStream.text;
            if (returnData != string.Empty && returnData != null && returnData != "0" && returnData != "null")
            {
                var N = JSON.Parse(returnData);
                string _status = N["status"];
                if (_status != "1")
                {
                    Debug.Log("Stream Failed response user cancel");
                }
                if (OnComplete != null)
                {
                    OnComplete();
                }
            }
            else
            {
                Debug.Log("Stream Failed report user cancel");
                if (OnComplete != null)
                {
                    OnComplete();
                }
            }
        }

		//NAME
		public delegate void OnGetRandomNameComplete(bool status, string returnedName);
		public event OnGetRandomNameComplete onGetRandomNameComplete;

		public void GetRandomName()
		{
			GetRandomNameFunction = getRandomName ();
			StartCoroutine (GetRandomNameFunction);
		}
		/// <summary>
		/// Waits one frame, then asks an external name service for a random name and surname, with
		/// the same seven-second timeout pattern as the server calls.
		/// </summary>
		IEnumerator getRandomName(){
			yield return null;

			WWW getNameStream = new WWW(
				"https://uinames.com/api/?region=United%20States");
			Invoke ("StopGetRandomNameTimeout", 7);
			yield return getNameStream;

			// Any body containing the word error counts as failure.
			if (!getNameStream.text.Contains ("error") && 
				getNameStream.text != string.Empty && 
				getNameStream.text != null) {
				var N = JSON.Parse (getNameStream.text);
				// ToString on a SimpleJSON string node keeps the JSON quotes, so these are
				// stripped before the name and surname are joined with a space.
				string _name = N ["name"].ToString ().Replace ("\"", string.Empty) + " " + 
					           N ["surname"].ToString ().Replace ("\"", string.Empty);
				if (onGetRandomNameComplete != null) {
					onGetRandomNameComplete (true, _name);
				}
				CancelInvoke ("StopGetRandomNameTimeout");
			} else {
				CancelInvoke ("StopGetRandomNameTimeout");
				if (onGetRandomNameComplete != null) {
					onGetRandomNameComplete (false, string.Empty);
				}
			}
		}
		/// <summary>
		/// Called by name through Invoke. It stops the name request and reports false with an empty
		/// name.
		/// </summary>
		void StopGetRandomNameTimeout(){
			if (this.GetRandomNameFunction != null) {
				StopCoroutine (this.GetRandomNameFunction);
				if (onGetRandomNameComplete != null) {
					onGetRandomNameComplete (false, string.Empty);
				}
			}
		}

		/// <summary>
		/// Reports the seconds left on the coin chest bonus cooldown, never below 0. Example: with
		/// PVPChestCoinBonusCooldownTime at 3600 and the coin chest stamped 1000 seconds ago, the
		/// callback gets 2600; after 3600 seconds or more it gets 0.
		/// </summary>
		public void RefreshPVPChestCoinBonus(Action<float> OnCallback)
		{
			TimeSpan _ts = DateTime.Now - Data.SaveData.pvpChestCoinLastActive;
			float remainTime = PVPChestCoinBonusCooldownTime - (float)_ts.TotalSeconds;
			if (remainTime <= 0) {
				if (OnCallback != null) {
					OnCallback (0);
				}
			} else {
				if (OnCallback != null) {
					OnCallback (remainTime);
				}
			}
		}
	}
}
