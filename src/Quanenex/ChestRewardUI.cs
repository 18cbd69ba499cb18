using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    public class ChestRewardUI : BaseClass
    {
		private const int COMMON_CHEST_PRICE = 70;
		private const int RARE_CHEST_PRICE = 150;
		private const int EPIC_CHEST_PRICE = 200;
		private const int JAWARA_CHEST_PRICE = 400;
		private const int CHEST_1_PRICE = 50;
		private const int CHEST_2_PRICE = 125;
		private const int CHEST_3_PRICE = 200;
		private const int CHEST_4_PRICE = 275;
		private const int CHEST_5_PRICE = 350;

		public bool VIPFreeCommon;
		public bool VIPFreeRare;
		public bool VIPFreeEpic;

        public int TestingRewardAmount;
		
        [Header ( "Panel" )]
        public Image Background;
        public CanvasGroup Container;
        
        [Header ( "Position" )]
        public RectTransform PopPosition;
        public RectTransform ShowPosition;
        public RectTransform[] CardRewardsPosition;
        
        [Header ( "UI" )]
		public Button FreeChestButton;
		public Sprite FreeChestSprite;
		public Button CommonChestButton;
		public Sprite CommonChestSprite;
		public Button EpicChestButton;
		public Sprite EpicChestSprite;
		public Button RareChestButton;
		public Sprite RareChestSprite;
		public Button JawaraChestButton;
        public Sprite JawaraChestSprite;
        public Button NextButton;
        public CanvasGroup NextButtonCanvas;
        public CanvasGroup CoinsContainer;
        public Text CoinsText;
        public CharacterCardRewardUIItem[] CardRewards;
		
		[Header("Chest Button")]
		public Button ButtonGetChest1;
		public Button ButtonGetChest2;
		public Button ButtonGetChest3;
		public Button ButtonGetChest4;
		public Button ButtonGetChest5;

        private List<CardRewardData> CurrentCardReward = new List<CardRewardData>();
        private int CurrentCoinsReward;
		private int CurrentGemsReward;
		private bool isStarterPackMode;
		
        [Header ( "StarterPack" )]
        public CanvasGroup GemsContainer;
        public Text GemsText;
        
        WaitForSeconds PlaceRewardFirstWait = new WaitForSeconds ( 1.8f );
        WaitForSeconds PlaceRewardSecondWait = new WaitForSeconds ( 0.5f );
        WaitForSeconds PlaceRewardThirdWait = new WaitForSeconds ( 0.7f );

        private void Start ( )
        {
            NextButton.onClick.AddListener ( ClosePanel );
            
			FreeChestButton.onClick.AddListener ( GetFreeChest );
			ButtonGetChest1.onClick.AddListener( GetChest1 );
			ButtonGetChest2.onClick.AddListener( GetChest2 );
			ButtonGetChest3.onClick.AddListener( GetChest3 );
			ButtonGetChest4.onClick.AddListener( GetChest4 );
			ButtonGetChest5.onClick.AddListener( GetChest5 );
		}
		
        private void OnEnable ( )
        {
            Ads.onAdEnds += OnFreeStuffAdsEnd;
        }
        
        private void OnDisable ( )
        {
            Ads.onAdEnds -= OnFreeStuffAdsEnd;
        }

		public void checkVIPFreeChest()
        {
            if(VIP.VipLevel >= 3)
            {
				VIPFreeCommon = false;
				VIPFreeRare = false;
				VIPFreeEpic = false;	
				
				if(VIP.VipLevel > 2 && DateTime.Now.Date > Data.SaveData.VipFreeCommonChestLastActive.Date)
				{
					VIPFreeCommon = true;

					UI.ShopUI.hargaCommon.text = Language.GetLocalizedText("free");
				}
				else
				{
					UI.ShopUI.hargaCommon.text = COMMON_CHEST_PRICE.ToString() + " Gems";
				}
				
				if(VIP.VipLevel > 3 && DateTime.Now.Date > Data.SaveData.VipFreeRareChestLastActive.Date)
				{
					VIPFreeRare = true;

					UI.ShopUI.hargaRare.text = Language.GetLocalizedText("free");
				}
				else
				{
					UI.ShopUI.hargaRare.text = RARE_CHEST_PRICE.ToString () + " Gems";
				}
				
				if(VIP.VipLevel > 4 && DateTime.Now.Date > Data.SaveData.VipFreeEpicChestLastActive.Date)
				{
					VIPFreeEpic = true;
					UI.ShopUI.hargaEpic.text = Language.GetLocalizedText("free");
				}
				else
				{
					UI.ShopUI.hargaEpic.text = EPIC_CHEST_PRICE.ToString () + " Gems";
				}
				
			}
        }
        public void GetFreeChest()
        {
#if !UNITY_EDITOR
            if(Application.internetReachability != NetworkReachability.NotReachable)
            {
#endif
                Ads.AdsFreeChest ( );
#if !UNITY_EDITOR
            }
            else
            {
                Notif.ShowNotification("No Internet !",2f);
            }
#endif
        }
        public void OnFreeStuffAdsEnd(string _id)
        {
            if(_id == "FreeChest")
            {
                dapetFreeChestAbisTontonIklan();
            }
        }
        public void dapetFreeChestAbisTontonIklan()
        {
	        if(UI.ShopUI.FreeChestRemainingCooldown > 0f)
		    {
			    return;
		    }
		
			var baseCoins = 5000;
			var baseFrame = 25;
			
            if(VIP.VipLevel > 2)
            {
                baseCoins *= (VIP.VipLevel - 1);
                baseFrame *= (VIP.VipLevel - 1);
			}
			
			var coins = baseCoins.ToString();
            var frame = "X" + baseFrame.ToString();
                    
            UI.ShopUI.OpenChestPopup(
                Language.GetLocalizedText("free")
                , FreeChestSprite
                , coins
                ,Language.GetLocalizedText("free")
                , true
                , frame
                ,Language.GetLocalizedText("hero_common")
                , false
                , string.Empty
                , string.Empty
                , false
                , string.Empty
                , string.Empty
                , () =>
                {
                    UI.ShopUI.CloseChestPopup();
                    GetFreeChestAction();
                });
        }
		
        public void GetFreeChestAction ( )
        {
            Data.SaveData.ChestBonusLastActive = DateTime.Now;
			
            UI.ShopUI.DisableChestBonusCoroutine();
            UI.ShopUI.RefreshFreeChestBonus ( );
            
	        Data.SaveGameData ( true, null );

		    var baseCoins = 5000;
            var baseFrame = 25;
            
            if(VIP.VipLevel > 2)
            {
                baseCoins *= (VIP.VipLevel - 1);
                baseFrame *= (VIP.VipLevel - 1);
			}

            if ( this.CurrentCardReward == null )
            {
                this.CurrentCardReward = new List<CardRewardData> ( );
            }
            
            this.CurrentCardReward.Clear ( );
            List<string> cardid = new List<string>();
            
            CardRewardData card = Data.SaveData.GenerateFreeRandomCard(baseFrame, null);
            card.AdditionalStock = baseFrame;
            
            cardid.Add(card.CardData.CardID);
            CurrentCardReward.Add ( card );
            
            CurrentCoinsReward = baseCoins;

            Analytic.LogShop("Chest", "FreeChest");

            this.OpenPanel ( );
        }
		
        public void GetChest1 ( )
        {
			int coins = 10000;
			int frame = 100;
            var maxCard = 1;
            
	    	var HargaChest1 = CHEST_1_PRICE;
            
			var coinReward = coins.ToString();
            var frameReward = maxCard + " X card " + frame.ToString();

	    	if ( this.CurrentCardReward == null )
			{
				this.CurrentCardReward = new List<CardRewardData> ( );
			}
			
            UI.ShopUI.OpenChestPopup(
                Language.GetLocalizedText("peti1")
                , CommonChestSprite
                , coinReward
                ,HargaChest1.ToString()
                , true
                , frameReward
                ,Language.GetLocalizedText("hero_common")
                , false
                , string.Empty
                , string.Empty
                , false
                , string.Empty
                , string.Empty
                , () =>
                {
                    UI.ShopUI.CloseChestPopup();
                    GetChest1Action(coins,frame,HargaChest1,maxCard);
				});

        }

        public void GetChest1Action(int _coin,int _frame,int _price, int _maxCard)
        {
            if(Inventory.HaveEnoughGems(_price) == false)
            {
                Notif.ShowNotification(Language.GetLocalizedText("gemnotenough"),1f);
                return;
            }
			
            Inventory.ReduceGems(_price);

            this.CurrentCardReward.Clear ( );
			
            List<string> cardNum = new List<string>();
			CardRewardData card = Data.SaveData.GenerateRandomCommonCard(_frame / _maxCard, null);
            card.AdditionalStock = _frame / _maxCard;
            
            cardNum.Add(card.CardData.CardID);
            CurrentCardReward.Add ( card );
			
            CurrentCoinsReward = _coin;

            Analytic.LogShop("Chest", "chest1");

            this.OpenPanel ( );
        }
        
		public void GetChest2 ( )
        {
            int coins = 20000;
			int frame = 250;
            var maxCard = 2;
			
            var HargaChest2 = CHEST_2_PRICE;

            var coinReward = coins.ToString();
            var frameReward = maxCard + " X card " + frame.ToString();
            
	    	if ( this.CurrentCardReward == null )
			{
				this.CurrentCardReward = new List<CardRewardData> ( );
			}
			
            UI.ShopUI.OpenChestPopup(
                Language.GetLocalizedText("peti2")
                , CommonChestSprite
                , coinReward
                ,HargaChest2.ToString()
                , true
                , frameReward
                ,Language.GetLocalizedText("hero_common")
                , false
                , string.Empty
                , string.Empty
                , false
                , string.Empty
                , string.Empty
                , () =>
                {
                    UI.ShopUI.CloseChestPopup();
                    GetChest2Action(coins,frame,HargaChest2,maxCard);
				});

        }
		
        public void GetChest2Action(int _coin,int _frame,int _price, int _maxCard)
        {
            if(Inventory.HaveEnoughGems(_price) == false)
            {
                Notif.ShowNotification(Language.GetLocalizedText("gemnotenough"),1f);
                return;
            }
			
            Inventory.ReduceGems(_price);

            this.CurrentCardReward.Clear ( );
			
            List<string> cardNum = new List<string>();

			CardRewardData card = Data.SaveData.GenerateRandomCommonCard(_frame / _maxCard, null);
            card.AdditionalStock = _frame / _maxCard;
            
            cardNum.Add(card.CardData.CardID);
			CurrentCardReward.Add ( card );
			
			CardRewardData card2 = Data.SaveData.GenerateRandomCommonCard(_frame / _maxCard, cardNum);	  
            card2.AdditionalStock = _frame / _maxCard;

            cardNum.Add(card2.CardData.CardID);
            CurrentCardReward.Add ( card2 );
			
            CurrentCoinsReward = _coin;

            Analytic.LogShop("Chest", "chest2");

            this.OpenPanel ( );
        }

		public void GetChest3 ( )
        {
            int coins = 40000;
			int frame = 450;
            var maxCard = 3;
			
            var HargaChest3 = CHEST_3_PRICE;

            var coinReward = coins.ToString();
            var frameReward = maxCard + " X card " + frame.ToString();
            
	    	if ( this.CurrentCardReward == null )
			{
				this.CurrentCardReward = new List<CardRewardData> ( );
			}
			
            UI.ShopUI.OpenChestPopup(
                Language.GetLocalizedText("peti3")
                , CommonChestSprite
                , coinReward
                ,HargaChest3.ToString()
                , true
                , frameReward
                ,Language.GetLocalizedText("hero_common")
                , false
                , string.Empty
                , string.Empty
                , false
                , string.Empty
                , string.Empty
                , () =>
                {
                    UI.ShopUI.CloseChestPopup();
                    GetChest3Action(coins,frame,HargaChest3,maxCard);
				});

        }
		
        private void GetChest3Action(int _coin,int _frame,int _price, int _maxCard)
        {
            if(Inventory.HaveEnoughGems(_price) == false)
            {
                Notif.ShowNotification(Language.GetLocalizedText("gemnotenough"),1f);
                return;
            }
			
            Inventory.ReduceGems(_price);

            this.CurrentCardReward.Clear ( );
			
            List<string> cardNum = new List<string>();
			
			CardRewardData card = Data.SaveData.GenerateRandomCommonCard(_frame / _maxCard, null);
            card.AdditionalStock = _frame / _maxCard;
            
            cardNum.Add(card.CardData.CardID);
            CurrentCardReward.Add ( card );
			
			CardRewardData card2 = Data.SaveData.GenerateRandomCommonCard(_frame / _maxCard, cardNum);
            card2.AdditionalStock = _frame / _maxCard;
                
            cardNum.Add(card2.CardData.CardID);
            CurrentCardReward.Add ( card2 );
			
			CardRewardData card3 = Data.SaveData.GenerateRandomCommonCard(_frame / _maxCard, cardNum);
            card3.AdditionalStock = _frame / _maxCard;
            
            cardNum.Add(card3.CardData.CardID);
            CurrentCardReward.Add ( card3 );
			
            CurrentCoinsReward = _coin;

            Analytic.LogShop("Chest", "chest3");

            this.OpenPanel ( );
        }

		public void GetChest4 ( )
        {
            int coins = 80000;
			int frame = 700;
            var maxCard = 4;

	    	var HargaChest4 = CHEST_4_PRICE;
            
            var coinReward = coins.ToString();
            var frameReward = maxCard + " X card " + frame.ToString();

	    if ( this.CurrentCardReward == null )
		{
			this.CurrentCardReward = new List<CardRewardData> ( );
		}
		
		UI.ShopUI.OpenChestPopup(
                Language.GetLocalizedText("peti4")
                , CommonChestSprite
                , coinReward
                ,HargaChest4.ToString()
                , true
                , frameReward
                ,Language.GetLocalizedText("hero_common")
                , false
                , string.Empty
                , string.Empty
                , false
                , string.Empty
                , string.Empty
                , () =>
                {
                    UI.ShopUI.CloseChestPopup();
                    GetChest4Action(coins,frame,HargaChest4,maxCard);
				});

        }

        private void GetChest4Action(int _coin,int _frame,int _price, int _maxCard)
        {
            if(Inventory.HaveEnoughGems(_price) == false)
            {
                Notif.ShowNotification(Language.GetLocalizedText("gemnotenough"),1f);
                return;
            }
			
            Inventory.ReduceGems(_price);

            this.CurrentCardReward.Clear ( );
			
        	List<string> cardNum = new List<string>();
			
			CardRewardData card = Data.SaveData.GenerateRandomCommonCard(_frame / _maxCard, null);
            card.AdditionalStock = _frame / _maxCard;
            
            cardNum.Add(card.CardData.CardID);
            CurrentCardReward.Add ( card );
			
			CardRewardData card2 = Data.SaveData.GenerateRandomCommonCard(_frame / _maxCard, cardNum);
            card2.AdditionalStock = _frame / _maxCard;
            
            cardNum.Add(card2.CardData.CardID);
            CurrentCardReward.Add ( card2 );
			
			CardRewardData card3 = Data.SaveData.GenerateRandomCommonCard(_frame / _maxCard, cardNum);
            card3.AdditionalStock = _frame / _maxCard;
            
            cardNum.Add(card3.CardData.CardID);
            CurrentCardReward.Add ( card3 );
			
			CardRewardData card4 = Data.SaveData.GenerateRandomCommonCard(_frame / _maxCard, cardNum);
            card4.AdditionalStock = _frame / _maxCard;

            cardNum.Add(card4.CardData.CardID);
            CurrentCardReward.Add ( card4 );
			
            CurrentCoinsReward = _coin;

            Analytic.LogShop("Chest", "chest4");

            this.OpenPanel ( );
        }

		public void GetChest5 ( )
        {
            int coins = 160000;
			int frame = 1000;
            var maxCard = 5;
            
	    	var HargaChest5 = CHEST_5_PRICE;
            
            var coinReward = coins.ToString();
            var frameReward = maxCard + " X card " + frame.ToString();

	    if ( this.CurrentCardReward == null )
		{
			this.CurrentCardReward = new List<CardRewardData> ( );
		}
				
		UI.ShopUI.OpenChestPopup(
                Language.GetLocalizedText("peti5")
                , CommonChestSprite
                , coinReward
                ,HargaChest5.ToString()
                , true
                , frameReward
                ,Language.GetLocalizedText("hero_common")
                , false
                , string.Empty
                , string.Empty
                , false
                , string.Empty
                , string.Empty
                , () =>
                {
                    UI.ShopUI.CloseChestPopup();
                    GetChest5Action(coins,frame,HargaChest5,maxCard);
				});

        }

        private void GetChest5Action(int _coin,int _frame,int _price, int _maxCard)
        {
            if(Inventory.HaveEnoughGems(_price) == false)
            {
                Notif.ShowNotification(Language.GetLocalizedText("gemnotenough"),1f);
                return;
            }

            Inventory.ReduceGems(_price);

            this.CurrentCardReward.Clear ( );
			
			List<string> cardNum = new List<string>();
			
			CardRewardData card = Data.SaveData.GenerateRandomCommonCard(_frame / _maxCard, null);
            card.AdditionalStock = _frame / _maxCard;
            
            cardNum.Add(card.CardData.CardID);
            CurrentCardReward.Add ( card );
			
			CardRewardData card2 = Data.SaveData.GenerateRandomCommonCard(_frame / _maxCard, cardNum);
            card2.AdditionalStock = _frame / _maxCard;
            
            cardNum.Add(card2.CardData.CardID);
            CurrentCardReward.Add ( card2 );
			
			CardRewardData card3 = Data.SaveData.GenerateRandomCommonCard(_frame / _maxCard, cardNum);
            card3.AdditionalStock = _frame / _maxCard;
            
            cardNum.Add(card3.CardData.CardID);
            CurrentCardReward.Add ( card3 );
			
			CardRewardData card4 = Data.SaveData.GenerateRandomCommonCard(_frame / _maxCard, cardNum);
            card4.AdditionalStock = _frame / _maxCard;
            
            cardNum.Add(card4.CardData.CardID);
            CurrentCardReward.Add ( card4 );
			
			CardRewardData card5 = Data.SaveData.GenerateRandomCommonCard(_frame / _maxCard, cardNum);
            card5.AdditionalStock = _frame / _maxCard;
            
            cardNum.Add(card5.CardData.CardID);
            CurrentCardReward.Add ( card5 );

            CurrentCoinsReward = _coin;

            Analytic.LogShop("Chest", "chest5");

            this.OpenPanel ( );
        }
		
		public void GetVIP2Chest ( )
        {
		    if(Data.SaveData.canChest2 == true)
		    {
                return;
            }
			
			UI.ShopUI.OpenVIPChest(0);
        }
		
		public void GetVIP2ChestAction()
		{
            int vipkurang = 2;
			int gems = 50;

            if(VIP.VipLevel < 2)
            {
                Notif.ShowNotification("Anda Bukan VIP " + vipkurang, 1f);
                return;
            }
			
            if(Inventory.HaveEnoughGems(gems) == false)
            {
                Notif.ShowNotification(Language.GetLocalizedText("gemnotenough"),1f);
                return;
            }
			
            Inventory.ReduceGems(gems);

			Data.SaveData.canChest2 = true;
            VIP.checkVIPChestAttemp();			
			
            UI.ShopUI.PanelPopUpChest.SetActive(false);
			
			int coins = 25000;
			CurrentCoinsReward = coins;

	        if ( this.CurrentCardReward == null )
			{
				this.CurrentCardReward = new List<CardRewardData> ( );
			}
		
            this.CurrentCardReward.Clear ( );
			
			var cardName1 = "Mister Tukal";
			CardData _card = Data.SaveData.AddCard(
                cardName1
                , CardType.Character
                , 150);
            CardRewardData card = new CardRewardData();
            card.CardData = _card;
            card.AdditionalStock = 150;
			
            CurrentCardReward.Add ( card );
			
			var cardName2 = "Si Pitung";
			CardData _card2 = Data.SaveData.AddCard(
                cardName2
                , CardType.Character
                , 50);
            CardRewardData card2 = new CardRewardData();
            card2.CardData = _card2;
            card2.AdditionalStock = 50;
            CurrentCardReward.Add ( card2 );
			
            Analytic.LogShop("Chest", "VIP2Chest");

            this.OpenPanel ( );

		}
		
		public void GetVIP3Chest ( )
        {
		    if(Data.SaveData.canChest3 == true)
		    {
                return;
            }
			
			UI.ShopUI.OpenVIPChest(1);
        }
		
		
		public void GetVIP3ChestAction()
		{
            int vipkurang = 3;
			int gems = 100;
			
            if(VIP.VipLevel < 3)
            {
                Notif.ShowNotification("Anda Bukan VIP " + vipkurang, 1f);
                return;
            }
			
            if(Inventory.HaveEnoughGems(gems) == false)
            {
                Notif.ShowNotification(Language.GetLocalizedText("gemnotenough"),1f);
                return;
            }
			
            Inventory.ReduceGems(gems);
			
			Data.SaveData.canChest3 = true;
            VIP.checkVIPChestAttemp();
			
            UI.ShopUI.PanelPopUpChest.SetActive(false);

			int coins = 50000;
			CurrentCoinsReward = coins;

	        if ( this.CurrentCardReward == null )
			{
				this.CurrentCardReward = new List<CardRewardData> ( );
			}
		
            this.CurrentCardReward.Clear ( );
			
			var cardName1 = "Tanah";
			CardData _card = Data.SaveData.AddCard(
                cardName1
                , CardType.Spell
                , 200);
            CardRewardData card = new CardRewardData();
            card.CardData = _card;
            card.AdditionalStock = 200;
			
            CurrentCardReward.Add ( card );
			
			var cardName2 = "Petir";
			CardData _card2 = Data.SaveData.AddCard(
                cardName2
                , CardType.Spell
                , 100);
            CardRewardData card2 = new CardRewardData();
            card2.CardData = _card2;
            card2.AdditionalStock = 100;
            CurrentCardReward.Add ( card2 );
			

			var cardName3 = "Api";
			CardData _card3 = Data.SaveData.AddCard(
                cardName3
                , CardType.Spell
                , 50);
            CardRewardData card3 = new CardRewardData();
            card3.CardData = _card3;
            card3.AdditionalStock = 50;
            CurrentCardReward.Add ( card3 );
			
            Analytic.LogShop("Chest", "VIP3Chest");

            this.OpenPanel ( );

			
		}
		
		public void GetVIP4Chest ( )
        {
		    if(Data.SaveData.canChest4 == true)
		    {
                return;
            }
			
			UI.ShopUI.OpenVIPChest(2);
        }
		
		public void GetVIP4ChestAction()
		{
            int vipkurang = 4;
			int gems = 150;
			
            if(VIP.VipLevel < 4)
            {
                Notif.ShowNotification("Anda Bukan VIP " + vipkurang, 1f);
                return;
            }
			
            if(Inventory.HaveEnoughGems(gems) == false)
            {
                Notif.ShowNotification(Language.GetLocalizedText("gemnotenough"),1f);
                return;
            }
			
            Inventory.ReduceGems(gems);
			
			Data.SaveData.canChest4 = true;
            VIP.checkVIPChestAttemp();			
			
			
            UI.ShopUI.PanelPopUpChest.SetActive(false);
			
			int coins = 100000;
			CurrentCoinsReward = coins;

	        if ( this.CurrentCardReward == null )
			{
				this.CurrentCardReward = new List<CardRewardData> ( );
			}
		
            this.CurrentCardReward.Clear ( );
			
			var cardName1 = "Si Buta";
			CardData _card = Data.SaveData.AddCard(
                cardName1
                , CardType.Character
                , 300);
            CardRewardData card = new CardRewardData();
            card.CardData = _card;
            card.AdditionalStock = 300;
			
            CurrentCardReward.Add ( card );
			
			var cardName2 = "Tuyul";
			CardData _card2 = Data.SaveData.AddCard(
                cardName2
                , CardType.Character
                , 300);
            CardRewardData card2 = new CardRewardData();
            card2.CardData = _card2;
            card2.AdditionalStock = 300;
            CurrentCardReward.Add ( card2 );
			

			var cardName3 = "Ormas";
			CardData _card3 = Data.SaveData.AddCard(
                cardName3
                , CardType.Character
                , 300);
            CardRewardData card3 = new CardRewardData();
            card3.CardData = _card3;
            card3.AdditionalStock = 300;
            CurrentCardReward.Add ( card3 );
			

			var cardName4 = "Wiro Sableng";
			CardData _card4 = Data.SaveData.AddCard(
                cardName4
                , CardType.Character
                , 150);
            CardRewardData card4 = new CardRewardData();
            card4.CardData = _card4;
            card4.AdditionalStock = 150;
            CurrentCardReward.Add ( card4 );
			
            Analytic.LogShop("Chest", "VIP4Chest");

            this.OpenPanel ( );

			
		}
		
		public void GetVIP5Chest ( )
        {
		    if(Data.SaveData.canChest5 == true)
		    {
                return;
            }
			
			UI.ShopUI.OpenVIPChest(3);
        }
		
		public void GetVIP5ChestAction()
		{
            int vipkurang = 5;
			int gems = 200;
			
            if(VIP.VipLevel < 5)
            {
                Notif.ShowNotification("Anda Bukan VIP " + vipkurang, 1f);
                return;
            }
			
            if(Inventory.HaveEnoughGems(gems) == false)
            {
                Notif.ShowNotification(Language.GetLocalizedText("gemnotenough"),1f);
                return;
            }
			
            Inventory.ReduceGems(gems);
			
			Data.SaveData.canChest5 = true;
            VIP.checkVIPChestAttemp();
			
			
            UI.ShopUI.PanelPopUpChest.SetActive(false);
			
			int coins = 200000;
			CurrentCoinsReward = coins;

	        if ( this.CurrentCardReward == null )
			{
				this.CurrentCardReward = new List<CardRewardData> ( );
			}
		
            this.CurrentCardReward.Clear ( );
			
			var cardName1 = "Kang Ojek";
			CardData _card = Data.SaveData.AddCard(
                cardName1
                , CardType.Character
                , 500);
            CardRewardData card = new CardRewardData();
            card.CardData = _card;
            card.AdditionalStock = 500;
            CurrentCardReward.Add ( card );
			
			var cardName5 = "Ucok Baba";
			CardData _card5 = Data.SaveData.AddCard(
                cardName5
                , CardType.Character
                , 500);
            CardRewardData card5 = new CardRewardData();
            card5.CardData = _card5;
            card5.AdditionalStock = 500;
            CurrentCardReward.Add ( card5 );
			
			var cardName2 = "Hiluk";
			CardData _card2 = Data.SaveData.AddCard(
                cardName2
                , CardType.Character
                , 250);
            CardRewardData card2 = new CardRewardData();
            card2.CardData = _card2;
            card2.AdditionalStock = 250;
            CurrentCardReward.Add ( card2 );
			
			var cardName7 = "Anak STM";
			CardData _card7 = Data.SaveData.AddCard(
                cardName7
                , CardType.Character
                , 250);
            CardRewardData card7 = new CardRewardData();
            card7.CardData = _card7;
            card7.AdditionalStock = 250;
            CurrentCardReward.Add ( card7 );

			var cardName3 = "Gundala Petir";
			CardData _card3 = Data.SaveData.AddCard(
                cardName3
                , CardType.Character
                , 250);
            CardRewardData card3 = new CardRewardData();
            card3.CardData = _card3;
            card3.AdditionalStock = 250;
            CurrentCardReward.Add ( card3 );

            Analytic.LogShop("Chest", "VIP5Chest");

            this.OpenPanel ( );
			
		}
		
        public void GetStarterpackAction ( )
        {
			isStarterPackMode = true;
            CurrentCoinsReward = 50000;
            CurrentGemsReward = 500;
			
            if ( this.CurrentCardReward == null )
            {
                this.CurrentCardReward = new List<CardRewardData> ( );
            }
            
            this.CurrentCardReward.Clear ( );
			
			var cardName1 = "Gogon";
			CardData _card = Data.SaveData.AddCard(
                cardName1
                , CardType.Character
                , 200);
            CardRewardData card = new CardRewardData();
            card.CardData = _card;
            card.AdditionalStock = 200;
            CurrentCardReward.Add ( card );
			
			var cardName2 = "Si Pitung";
			CardData _card2 = Data.SaveData.AddCard(
                cardName2
                , CardType.Character
                , 100);
            CardRewardData card2 = new CardRewardData();
            card2.CardData = _card2;
            card2.AdditionalStock = 100;
            CurrentCardReward.Add ( card2 );
			

			var cardName3 = "Bang Rhomi";
			CardData _card3 = Data.SaveData.AddCard(
                cardName3
                , CardType.Character
                , 50);
            CardRewardData card3 = new CardRewardData();
            card3.CardData = _card3;
            card3.AdditionalStock = 50;
            CurrentCardReward.Add ( card3 );
			

            this.OpenPanel ( );
        }

        private void OpenPanel ( )
        {
            UI.OpenPanel ( this.Background, this.Container, 1f ).OnStart ( ( ) =>
            {
                State.UIWindowPosition = UIWindowPosition.ChestReward;
                this.NextButtonCanvas.alpha = 0;
                this.CoinsContainer.alpha = 0;
                this.GemsContainer.alpha = 0;
                this.CoinsText.text = "0";
                this.GemsText.text = "0";
                for(int i = 0; i < this.CardRewardsPosition.Length; i++)
                {
                    this.CardRewardsPosition[i].gameObject.SetActive(false);
                    this.CardRewards[i].gameObject.SetActive(false);
                }
                
                for(int i = 0; i < this.CurrentCardReward.Count; i++)
                {
                    this.CardRewardsPosition[i].gameObject.SetActive(true);
                }
            }).OnMiddle(( ) =>
            {
            }).OnComplete(( ) =>
            {
                this.PlaceTheReward();
            }).Start();
        }

        public void ClosePanel ( )
        {
            
            UI.ClosePanel ( this.Background, this.Container ).OnStart ( ( ) =>
            {
                State.UIWindowPosition = UIWindowPosition.Shop;
            }).OnMiddle(( ) =>
            {
            }).OnComplete(( ) =>
            {
            }
            ).Start();
        }

        private void PlaceTheReward ( )
        {
            Sound.PlayVictorySound ( );
            this.StartCoroutine ( PlaceReward ( ) );
        }
        
        private IEnumerator PlaceReward ( )
        {
            yield return null;
            
            for(int i = 0; i < CurrentCardReward.Count; i++)
            {
                CardRewards [ i ].Initialize ( this.CurrentCardReward [ i ] );
                CardRewards [ i ].transform.position = PopPosition.position;
                CardRewards [ i ].transform.localScale = Vector3.zero;
                CardRewards [ i ].gameObject.SetActive ( true );
                CardRewards [ i ].transform.DOMove(ShowPosition.position, .8f).SetEase(Ease.InOutBack);
                Sound.PlayUpgradeSound ( );
                CardRewards [ i ].transform.DOScale ( 1.2f, .8f ).SetEase(Ease.OutBack).OnComplete(() =>
                {
                });
                yield return PlaceRewardFirstWait;
                CardRewards [ i ].transform.DOMove(CardRewardsPosition[i].position, .5f).SetEase(Ease.InBack);
                CardRewards [ i ].transform.DOScale(1f, .5f);
                yield return PlaceRewardSecondWait;
            }
			
			
                CoinsContainer.DOFade(1f, .5f);
                yield return PlaceRewardSecondWait;
                Inventory.AddCoins ( this.CurrentCoinsReward, false );
                Sound.PlayTextChangeSound ( );
                CoinsText.DOText(this.CurrentCoinsReward.ToString(), .7f, false, ScrambleMode.All);
			
			if(isStarterPackMode)
			
			{
				yield return PlaceRewardSecondWait;
				isStarterPackMode = false;
                GemsContainer.DOFade(1f, .5f);
                Inventory.AddGems ( this.CurrentGemsReward, false );
                Sound.PlayTextChangeSound ( );
                GemsText.DOText(this.CurrentGemsReward.ToString(), .7f, false, ScrambleMode.All);
				
			}
			
			yield return PlaceRewardThirdWait;
			
            NextButtonCanvas.DOFade(1f, .5f);
            Data.SaveGameData ( true, null );
        }

    }
}
