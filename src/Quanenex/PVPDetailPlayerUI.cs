/*
 * Shows a chosen PVP opponent in a panel and starts a fight against them. OpenPanel stores the
 * PVPUserData through RefreshUI, which fills the name, level and win texts and turns each of six
 * character slots into a card on the matching Teammates entry, then runs the open animation. The
 * Fight button closes the panel and, from the close callback, builds a stage from the stored
 * opponent and opens the fight screen. OpenPanel must therefore have run first so that
 * SelectedPVPUser is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Quanenex{
	public class PVPDetailPlayerUI : BaseClass{
		[HideInInspector]
		public PVPUserData SelectedPVPUser;
		public GameObject AvatarFullBody;
		[Header("Panels")]
		public Image Background;
		public CanvasGroup Container;
		[Header("Button")]
		public Button CloseButton;
		public Button FightButton;
		[Header("UI")]
		public Text UserName;
		public Text UserLevel;
		public Text UserPower;
		public Text UserWin;
		public List<PVPCardUIItem> Teammates = new List<PVPCardUIItem>();
		/// <summary>
		/// One reusable CardData per slot; each refresh overwrites the same object before handing
		/// it to the card again.
		/// </summary>
		private CardData Char1Data = new CardData();
		private CardData Char2Data = new CardData();
		private CardData Char3Data = new CardData();
		private CardData Char4Data = new CardData();
		private CardData Char5Data = new CardData();
		private CardData Char6Data = new CardData();
		/// <summary>
		/// A single zero-valued Currency, shared as the stock of every teammate card.
		/// </summary>
		private Currency ZeroCurrency = new Currency(0);
		void Start(){
			CloseButton.onClick.AddListener(() => ClosePanel());
			FightButton.onClick.AddListener(Fight);
		}

		public void OpenPanel(PVPUserData _data){
			RefreshUI(_data);
			UI.OpenPanel(Background, Container)
			.OnStart(()=>{})
			.OnMiddle(()=>{})
			.OnComplete(()=>{})
			.Start();
		}

		/// <summary>
		/// OnComplete runs inside the close animation's OnStart hook, so callers such as Fight act
		/// as soon as closing begins, not after it ends.
		/// </summary>
		public void ClosePanel(System.Action OnComplete = null)
		{
			UI.ClosePanel(Background, Container)
			.OnStart(
				()=>{
					// Keeps the inventory's party view in step when this panel closes over an open
					// inventory.
					if(UI.InventoryUI.Background.gameObject.activeInHierarchy)
					{
						UI.InventoryUI.RefreshPartySide();
					}
					if(OnComplete != null) OnComplete();
				}
			)
			.OnMiddle(
				()=>{}
			)
			.OnComplete(
				()=>{}
			)
			.Start();
		}

		/// <summary>
		/// Indexes Teammates[0] through [5] directly, so the list needs at least six entries; a
		/// null entry skips that slot and leaves it unchanged.
		/// </summary>
		private void RefreshUI(PVPUserData _data){
			SelectedPVPUser = _data;
			UserName.text = _data.UserName;
			// A level of 12 shows as "Lvl 12".
			UserLevel.text = "Lvl " + _data.Level.ToString();
			UserWin.text = _data.Win.ToString();

			if(Teammates[0] != null){
				// A null or empty ID hides the slot.
				if( _data.Character1ID != string.Empty && _data.Character1ID != null ){
					Teammates[0].gameObject.SetActive(true);
					Char1Data.CardID = _data.Character1ID;
					Char1Data.CardLevel = new Currency(_data.Character1Level);
					Char1Data.CardStock = ZeroCurrency;
					Char1Data.CardStockBuyCount = 0;
					// An ID found among the character resources becomes a Character card; any
					// other ID is treated as a Spell.
					if(Resources.GetCharacterResource(Char1Data.CardID) != null){
						Char1Data.CardType = CardType.Character;
					}else{
						Char1Data.CardType = CardType.Spell;
					}
					Teammates[0].Initialize(Char1Data);
				}else{
					Teammates[0].gameObject.SetActive(false);
				}
			}

			// Slots 2 to 6 repeat the slot 1 logic, each with its own CardData and Teammates
			// entry.
			if(Teammates[1] != null){
				if( _data.Character2ID != string.Empty && _data.Character2ID != null ){
					Teammates[1].gameObject.SetActive(true);
					Char2Data.CardID = _data.Character2ID;
					Char2Data.CardLevel = new Currency(_data.Character2Level);
					Char2Data.CardStock = ZeroCurrency;
					Char2Data.CardStockBuyCount = 0;
					if(Resources.GetCharacterResource(Char2Data.CardID) != null){
						Char2Data.CardType = CardType.Character;
					}else{
						Char2Data.CardType = CardType.Spell;
					}
					Teammates[1].Initialize(Char2Data);
				}else{
					Teammates[1].gameObject.SetActive(false);
				}
			}

			if(Teammates[2] != null){
				if( _data.Character3ID != string.Empty && _data.Character3ID != null ){
					Teammates[2].gameObject.SetActive(true);
					Char3Data.CardID = _data.Character3ID;
					Char3Data.CardLevel = new Currency(_data.Character3Level);
					Char3Data.CardStock = ZeroCurrency;
					Char3Data.CardStockBuyCount = 0;
					if(Resources.GetCharacterResource(Char3Data.CardID) != null){
						Char3Data.CardType = CardType.Character;
					}else{
						Char3Data.CardType = CardType.Spell;
					}
					Teammates[2].Initialize(Char3Data);
				}else{
					Teammates[2].gameObject.SetActive(false);
				}				
			}

			if(Teammates[3] != null){
				if( _data.Character4ID != string.Empty && _data.Character4ID != null ){
					Teammates[3].gameObject.SetActive(true);
					Char4Data.CardID = _data.Character4ID;
					Char4Data.CardLevel = new Currency(_data.Character4Level);
					Char4Data.CardStock = ZeroCurrency;
					Char4Data.CardStockBuyCount = 0;
					if(Resources.GetCharacterResource(Char4Data.CardID) != null){
						Char4Data.CardType = CardType.Character;
					}else{
						Char4Data.CardType = CardType.Spell;
					}
					Teammates[3].Initialize(Char4Data);
				}else{
					Teammates[3].gameObject.SetActive(false);
				}				
			}

			if(Teammates[4] != null){
				if( _data.Character5ID != string.Empty && _data.Character5ID != null ){
					Teammates[4].gameObject.SetActive(true);
					Char5Data.CardID = _data.Character5ID;
					Char5Data.CardLevel = new Currency(_data.Character5Level);
					Char5Data.CardStock = ZeroCurrency;
					Char5Data.CardStockBuyCount = 0;
					if(Resources.GetCharacterResource(Char5Data.CardID) != null){
						Char5Data.CardType = CardType.Character;
					}else{
						Char5Data.CardType = CardType.Spell;
					}
					Teammates[4].Initialize(Char5Data);
				}else{
					Teammates[4].gameObject.SetActive(false);
				}				
			}

			if(Teammates[5] != null){
				if( _data.Character6ID != string.Empty && _data.Character6ID != null ){
					Teammates[5].gameObject.SetActive(true);
					Char6Data.CardID = _data.Character6ID;
					Char6Data.CardLevel = new Currency(_data.Character6Level);
					Char6Data.CardStock = ZeroCurrency;
					Char6Data.CardStockBuyCount = 0;
					if(Resources.GetCharacterResource(Char6Data.CardID) != null){
						Char6Data.CardType = CardType.Character;
					}else{
						Char6Data.CardType = CardType.Spell;
					}
					Teammates[5].Initialize(Char6Data);
				}else{
					Teammates[5].gameObject.SetActive(false);
				}				
			}
		}

		private void Fight(){
			ClosePanel(
				()=>{
					// Runs once the close has started, and reads the opponent stored by the last
					// RefreshUI.
					StageResourceData Stage = PVP.GetStageDataFromPVP(SelectedPVPUser);
					// Set before OpenPanel is called, so it is already false when the fight screen
					// opens.
					UI.FightUI.UnlimitedStage = false;
					UI.FightUI.OpenPanel(Stage);
				}
			);
		}
	}
}
