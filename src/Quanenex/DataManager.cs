/*
 * Keeps all persisted player state in one serializable object and reads and writes it as a single
 * binary file under the application's persistent data path. SaveData holds currencies, timers,
 * flags, the card inventory, the six-slot party and per-stage records, and its methods edit those
 * collections directly. The chest methods roll random numbers, choose a character or spell pool of
 * one rank from GlobalManager's resource lookup, and add the chosen card to the inventory.
 * DataManager owns the single SaveData instance: DoAwake or the first SaveData access loads it,
 * and if no file exists it creates and writes a starter save. LoadData also fills in defaults for
 * older saves, and changes stay in memory until SaveGameData rewrites the whole file.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using System.Collections.Generic;

namespace Quanenex
{
    // Serializable class that contains the need data to be save
	[Serializable]
	public class SaveData
	{
		// Seriallize class of Player resources
		[HideInInspector] public Currency PlayerLevel;
		/// <summary>
		/// NewSaveData starts Coins and CoinsHstory at 8000, Gems and GemsHistory at 50, and
		/// GemsVIPHistory and Experience at 0, so each History field begins equal to its live
		/// counterpart.
		/// </summary>
		[HideInInspector] public Currency Coins;
        [HideInInspector] public Currency CoinsHstory;
		[HideInInspector] public Currency Gems;
        [HideInInspector] public Currency GemsHistory;
        [HideInInspector] public Currency GemsVIPHistory;
		[HideInInspector] public Currency Experience;
        public CostumeListData ItemDalangData;

        public DalangSavedCostums UsedCostums;


        /// <summary>
        /// NewSaveData never sets these timers, so on a new save they hold DateTime.MinValue, the
        /// default for the type.
        /// </summary>
        public DateTime ChestBonusLastActive;
        public DateTime CoinsBonusLastActive;
        public DateTime GemsBonusLastActive;

        public DateTime LastSubscribtionTake;
        public DateTime LastStarterPackActive;
        public DateTime VipFreeCommonChestLastActive;
        public DateTime VipFreeRareChestLastActive;
        public DateTime VipFreeEpicChestLastActive;
        public DateTime pvpChestCoinLastActive;
        public DateTime pvpChestGemsLastActive;
        public DateTime pvpChestCardLastActive;

        public bool canChest2;
        public bool canChest3;
        public bool canChest4;
        public bool canChest5;
        public bool doneStarterPack;
        public int pvpChestCounter;

        //an achivements data
        public int chestOpen = 0;

        //vip counter
        public int InAppBuyCounter = 0;

        //which vip level beeing taken
        public int VipChestHistory = 0;

        //Vip Completed
        public bool vip1Done;
        public bool vip2Done;
        public bool vip3Done;
        public bool vip4Done;
        public bool vip5Done;
        /// <summary>
        /// NewSaveData starts VipLevel at 1, while the other counters in this block start at 0.
        /// </summary>
        public int VipLevel;

        //Berlangganan Game
        public bool Berlangganan;
        public bool OpenChestLangganan;

        //Google Sign in
        public bool GoogleSignIn;

        //which language being used
        public int languageId;

        //daily reward counter
        public int dailyRewardCounter;

        //current date
        public DateTime currentDailyDate;

        //save fabebook id
        public string FacebookID;
		
		// Another stuff
        public String SavedTutorial;
        /// <summary>
        /// CurrentChapter and CurrentStage are set as a pair, both by NewSaveData and by LoadData
        /// when the stored stage is empty.
        /// </summary>
        public String CurrentChapter;


        // last time when player open rate this applications
        public DateTime RateReviewLastOpenTime;
        /// <summary>
        /// LoadData overwrites this with 2 on every load, so the stored value never carries over a
        /// restart.
        /// </summary>
        public int RateReviewCounter;
        public bool RateReviewDontDisplayAgain;
        public bool RateReviewOpened;
        public bool LoggedInToFacebook;

        // Current HQ Card Party // id - card id
        [SerializeField]
		public List<string> Party = new List<string>(6);
        
        // PLayer current card inventory
        public List<CardData> CardInventory = new List<CardData>();

        // Current stage on the player
        public String CurrentStage = string.Empty;

        // Save for every stage played
        public List<StageSaveData> Stages = new List<StageSaveData>();

        // Store when player first challenge or replay stage
        public List<StageEnemyData> StagesEnemies = new List<StageEnemyData>();

        // Store PVP data
        public PVPData PVPData = new PVPData();

        // Tutorial data
        public TutorialData Tutorial = new TutorialData();

        // =================== CONSTRUCTOR ======================
        public SaveData()
		{}

        // ======================== FUNCTIONS =========
        // ## Card Function ## ===> START
        public Boolean CardActive(string _id)
		{
			// The id is compared by value against every slot, so an empty-string id reports true
			// whenever any slot is empty.
			return Party.Exists(p => p == _id); //Uses generic function and predicate to determine if card exists in party
		}

        public void ActivateCard(string _id, int _partyIndex)
        {
            // Overwrites the slot without checking ownership or other slots, so one id can occupy
            // two slots. The index must be below Party.Count, which is six after NewSaveData, or
            // the indexer throws.
            Party[_partyIndex] = _id;
        }

        public void DeactivateCard(int _partyIndex)
		{
			// The slot is blanked rather than removed, so Party stays at six entries and later
			// slot indices keep pointing at the same slots.
			Party[_partyIndex] = string.Empty;
		}

        public Boolean HasCard(string _id)
        {
            // Matches by CardID only, so a card counts as owned whatever its type or stock.
            return CardInventory.Exists(c => c.CardID == _id); // Use generic function and preficate to determine if inventory has card
		}

        public CardData GetCard(string _id)
        {
            // Returns null for an unowned id. AddCard never adds a second entry for an id that is
            // already present, so the first match is the only one.
            return CardInventory.Find(c => c.CardID == _id);
        }

        /// <summary>
        /// Keeps CardInventory at one entry per CardID. An owned card only gains _stock and keeps
        /// its stored type and level, while a new card starts at level 1 with the given type and
        /// stock. The returned object is the inventory entry itself, not a copy.
        /// </summary>
        public CardData AddCard(string _id, CardType _type, int _stock)
        {
            CardData returnCard;
			if (HasCard(_id))
            {
                returnCard = CardInventory.Find(c => c.CardID == _id);
                
                if (returnCard != null)
                {
                    returnCard.CardStock.IncreaseBy(_stock);
                }
            }
            else
            {
                returnCard = new CardData();
                returnCard.CardID = _id;
                returnCard.CardLevel = new Currency(1);
                returnCard.CardType = _type;
                returnCard.CardStock = new Currency(_stock);

                CardInventory.Add(returnCard);
			}

            return returnCard;
        }

        public Boolean CanUpgradeCard(string _id, CharacterRank _rank)
        {
            Boolean returnBool = false;

            CardData card = CardInventory.Find(c => c.CardID == _id);

			if (card != null)
			{
				// The requirement is looked up from the card's current level and the rank the
				// caller passes in, so the caller has to supply the card's own rank.
				if (card.CardXP >= GlobalManager.Instance.m_Resource.GetCharacterUpgradeRequirement((int)(card.CardLevel.DisplayLong), _rank))
				{
					returnBool = true;
				}
			}

            return returnBool;
		}

        public void UpgradeCard(string _id, CharacterRank _rank, Action OnComplete)
        {
            CardData card = CardInventory.Find(c => c.CardID == _id);

            if (card != null)
            {
                // The cost is read before the level goes up, so the XP spent is the price of the
                // current level. For example, with CardXP 120 and a requirement of 100 at level 2,
                // the card ends at level 3 with 20 XP.
                int xpNeeded = GlobalManager.Instance.m_Resource.GetCharacterUpgradeRequirement((int)(card.CardLevel.DisplayLong), _rank);

                card.CardLevel.IncreaseBy(1);

                // The requirement is not checked again here, so calling this while CanUpgradeCard
                // is false leaves CardXP below zero.
                card.CardXP -= xpNeeded;

                // OnComplete runs only when the card was found; for an unknown id nothing happens
                // and no callback is made.
                if (OnComplete != null)
                {
                    OnComplete();
                }
            }
        }

        /// <summary>
        /// Returns false and changes nothing for an unowned card. On success it also counts the
        /// purchase in CardStockBuyCount.
        /// </summary>
        public Boolean AddCardFrame(string _id, int _frameAmount)
        {
            Boolean returnBool = false;

            CardData card = CardInventory.Find(c => c.CardID == _id);

            if (card != null)
            {
                card.CardStock.IncreaseBy(_frameAmount);
                card.CardStockBuyCount++;
                returnBool = true;
            }

            return returnBool;
		}
        // Random Card Generator
        // ## Free Chest Card Function
        public CardRewardData GenerateFreeRandomCard(int StockAmount, List<string> CharacterSkip)
        {
            Boolean isSpell = false;

            float l_spellChance = UnityEngine.Random.value;

            // This roll is passed to the generators as their newCard argument, not as a card type.
            // Above 0.85, about 15% of draws, the generator prefers a card of the rank that the
            // player doesn't own yet.
            if(l_spellChance > 0.85f)
            {
                isSpell = true;
            }

            float _chance = UnityEngine.Random.value;

            // The second roll picks the pool: above 0.6, about 40% of draws, the spell pool;
            // otherwise the character pool.
            if (_chance > 0.6)
            {
                if(CharacterSkip != null && CharacterSkip.Count != 0)
                {
                    Boolean _isAllSpell = false;

                    for (int i = 0; i < CharacterSkip.Count; i++)
                    {
                        if (GlobalManager.Instance.m_Resource.GetSpellResource(CharacterSkip[i]) != null)
                        {
                            _isAllSpell = true;
                        }
                    }

                    // If any skipped id resolves to a spell resource, the spell pool is dropped
                    // and a character card is drawn instead. For example, skip ["Fire Bolt"] with
                    // Fire Bolt being a spell gives a character card.
                    if (_isAllSpell == true)
                    {
                        return GenerateRandomCharacterCard(isSpell, CharacterRank.Basic, StockAmount, CharacterSkip);
                    }
                    else
                    {
                        return GenerateRandomSpellCard(isSpell, CharacterRank.Basic, StockAmount, CharacterSkip);
                    }
                }

                // A null or empty skip list keeps the spell pool.
                return GenerateRandomSpellCard(isSpell, CharacterRank.Basic, StockAmount, CharacterSkip);
            }
            else
            {
                return GenerateRandomCharacterCard(isSpell, CharacterRank.Basic, StockAmount, CharacterSkip);
            }
        }


        // ## Common Chest Card Function
        public CardRewardData GenerateRandomCommonCard(int StockAmount, List<string> CharacterSkip)
        {
            Boolean isSpell = false;

            float l_spellChance = UnityEngine.Random.value;

            // In this chest the newCard roll succeeds about 50% of the time, and the spell pool is
            // chosen only above 0.9, about 10% of draws. Both pools use Basic rank.
            if (l_spellChance > 0.5f)
            {
                isSpell = true;
            }


            float _chance = UnityEngine.Random.value;

            if (_chance > 0.9f)
            {
                // Only null is checked here. An empty list runs no loop passes and still gives the
                // spell pool, the same result as in the free chest.
                if(CharacterSkip != null)
                {
                    Boolean _isAllSpell = false;

                    for (int i = 0; i < CharacterSkip.Count; i++)
                    {
                        if (GlobalManager.Instance.m_Resource.GetSpellResource(CharacterSkip[i]) != null)
                        {
                            _isAllSpell = true;
                        }
                    }

                    if(_isAllSpell == true)
                    {
                        return GenerateRandomCharacterCard(isSpell, CharacterRank.Basic, StockAmount, CharacterSkip);
                    }
                    else
                    {
                        return GenerateRandomSpellCard(isSpell, CharacterRank.Basic, StockAmount, CharacterSkip);
                    }
                }
                return GenerateRandomSpellCard(isSpell, CharacterRank.Basic, StockAmount, CharacterSkip);
            }
            else
            {
                return GenerateRandomCharacterCard(isSpell, CharacterRank.Basic, StockAmount, CharacterSkip);
            }
        }
        // ## Epic Chest Card Function
        public CardRewardData GenerateRandomEpicCard(int StockAmount, List<string> CharacterSkip)
        {
            Boolean isSpell = false;

            float l_spellChance = UnityEngine.Random.value;

            if (l_spellChance > 0.5f)
            {
                isSpell = true;
            }

            float _chance = UnityEngine.Random.value;

            // Same odds and skip rule as the common chest, but both pools are drawn from Beta
            // rank.
            if (_chance > 0.9f)
            {
                if(CharacterSkip != null)
                {

                    Boolean _isAllSpell = false;

                    for (int i = 0; i < CharacterSkip.Count; i++)
                    {
                        if (GlobalManager.Instance.m_Resource.GetSpellResource(CharacterSkip[i]) != null)
                        {
                            _isAllSpell = true;
                        }
                    }

                    if (_isAllSpell == true)
                    {
                        return GenerateRandomCharacterCard(isSpell, CharacterRank.Beta, StockAmount, CharacterSkip);
                    }
                    else
                    {
                        return GenerateRandomSpellCard(isSpell, CharacterRank.Beta, StockAmount, CharacterSkip);
                    }
                }

                return GenerateRandomSpellCard(isSpell, CharacterRank.Beta, StockAmount, CharacterSkip);
            }
            else
            {
                return GenerateRandomCharacterCard(isSpell, CharacterRank.Beta, StockAmount, CharacterSkip);
            }
        }
        // ## Jawara Chest Card Function
        public CardRewardData GenerateRandomJawaraCard(int StockAmount, List<string> CharacterSkip)
        {
            Boolean isSpell = false;

            float l_spellChance = UnityEngine.Random.value;

            if (l_spellChance > 0.5f)
            {
                isSpell = true;
            }

            float _chance = UnityEngine.Random.value;

            if (_chance > 0.9f)
            {
                Boolean _isAllSpell = false;

                if(CharacterSkip != null)
                {
                    for (int i = 0; i < CharacterSkip.Count; i++)
                    {
                        if (GlobalManager.Instance.m_Resource.GetSpellResource(CharacterSkip[i]) != null)
                        {
                            _isAllSpell = true;
                        }
                    }
                }

                // Besides the skip rule, a null Omega spell list also forces the character pool,
                // so the chest still yields a card when no Omega spell list is returned.
                if(GlobalManager.Instance.m_Resource.GetRankedSpellResourceList(CharacterRank.Omega) == null)
                {
                    _isAllSpell = true;
                }

                if (_isAllSpell == true)
                {
                    return GenerateRandomCharacterCard(isSpell, CharacterRank.Omega, StockAmount, CharacterSkip);
                }

                return GenerateRandomSpellCard(isSpell, CharacterRank.Omega, StockAmount, CharacterSkip);
            }
            else
            {
                return GenerateRandomCharacterCard(isSpell, CharacterRank.Omega, StockAmount, CharacterSkip);
            }
        }

        // ## Rare Chest Card Function
        public CardRewardData GenerateRandomRareCard(int StockAmount, List<string> CharacterSkip)
        {
            Boolean isSpell = false;

            float l_spellChance = UnityEngine.Random.value;

            if (l_spellChance > 0.5f)
            {
                isSpell = true;
            }

            float _chance = UnityEngine.Random.value;

            // Same flow as the epic chest, with both pools drawn from Alpha rank.
            if (_chance > 0.9f)
            {
                if (CharacterSkip != null)
                {
                    Boolean _isAllSpell = false;

                    for (int i = 0; i < CharacterSkip.Count; i++)
                    {
                        if (GlobalManager.Instance.m_Resource.GetSpellResource(CharacterSkip[i]) != null)
                        {
                            _isAllSpell = true;
                        }
                    }

                    if (_isAllSpell == true)
                    {
                        return GenerateRandomCharacterCard(isSpell, CharacterRank.Alpha, StockAmount, CharacterSkip);
                    }
                    else
                    {
                        return GenerateRandomSpellCard(isSpell, CharacterRank.Alpha, StockAmount, CharacterSkip);
                    }
                }

                return GenerateRandomSpellCard(isSpell, CharacterRank.Alpha, StockAmount, CharacterSkip);
            }
            else
            {
                return GenerateRandomCharacterCard(isSpell, CharacterRank.Alpha, StockAmount, CharacterSkip);
            }
        }
        // Card Generator

        private CardRewardData GenerateRandomCharacterCard(Boolean newCard, CharacterRank _rank, int _stock, List<string> CharacterSkip)
        {
            // Splits the rank's characters into owned and unowned lists, removes skipped ids, then
            // picks one. With newCard set and an unowned character left, it picks from the unowned
            // list. If none is unowned, it picks from the owned list. Otherwise it prefers owned
            // characters and falls back to unowned ones. The pick is added to the inventory
            // through AddCard, and a separate CardData carrying only this grant's stock is
            // returned.
            CardRewardData returnData = new CardRewardData();
            List<BasicBehaviour> _ownedCharacter = new List<BasicBehaviour>();
            List<BasicBehaviour> _rankedCharacterList = GlobalManager.Instance.m_Resource.GetRankedCharacterResourceList(_rank);


            CardData cData;
            CardData returnCard;

            for (int i = 0; i < _rankedCharacterList.Count; i++)
            {
                if (HasCard(_rankedCharacterList[i].ID))
                {
                    _ownedCharacter.Add(_rankedCharacterList[i]);
                }
            }

            // After this loop _rankedCharacterList holds only unowned characters, and the rest of
            // the method uses it as the pool of new cards.
            for (int i = 0; i < _ownedCharacter.Count; i++)
            {
                _rankedCharacterList.Remove(_ownedCharacter[i]);
            }

            if(CharacterSkip != null)
            {
                for (int i = 0; i < CharacterSkip.Count; i++)
                {
                    // The skip never empties both lists, so one character is always left to pick.
                    if(_rankedCharacterList.Exists(c => c.ID == CharacterSkip[i]) && (_rankedCharacterList.Count > 1 || _ownedCharacter.Count != 0))
                    {
                        int _index = _rankedCharacterList.FindIndex(c => c.ID == CharacterSkip[i]);

                        _rankedCharacterList.RemoveAt(_index);
                    }

                    // Owned characters follow the same guard. For example, with one owned
                    // character A, no unowned ones and skip [A], A is kept because it is the last
                    // candidate in either list.
                    if (_ownedCharacter.Exists(c => c.ID == CharacterSkip[i]) && (_ownedCharacter.Count > 1 || _rankedCharacterList.Count != 0))
                    {
                        int _index = _ownedCharacter.FindIndex(c => c.ID == CharacterSkip[i]);

                        _ownedCharacter.RemoveAt(_index);
                    }
                }
            }
            
            if (newCard == true && _rankedCharacterList.Count != 0)
            {
                // Random.Range with int arguments excludes the upper bound, so the index always
                // falls inside the list.
                int _randomIndex = UnityEngine.Random.Range(0, _rankedCharacterList.Count);

                // Every entry in this list is unowned, so this branch always sets NewCard.
                if (!CardInventory.Exists(c => c.CardID == _rankedCharacterList[_randomIndex].ID))
                {
                    returnData.NewCard = true;
                }

                returnCard = AddCard(_rankedCharacterList[_randomIndex].ID, CardType.Character, _stock);

                // cData copies the id and level of the inventory entry but takes CardStock from
                // _stock alone, so the reward shows the amount granted rather than the new total.
                cData = new CardData();
                cData.CardID = returnCard.CardID;
                cData.CardLevel = returnCard.CardLevel;
                cData.CardType = CardType.Character;
                cData.CardStock = new Currency(_stock);
            }
            else if(_rankedCharacterList.Count == 0)
            {
                int _randomIndex = UnityEngine.Random.Range(0, _ownedCharacter.Count);

                if (!CardInventory.Exists(c => c.CardID == _ownedCharacter[_randomIndex].ID))
                {
                    returnData.NewCard = true;
                }

                returnCard = AddCard(_ownedCharacter[_randomIndex].ID, CardType.Character, _stock);

                cData = new CardData();
                cData.CardID = returnCard.CardID;
                cData.CardLevel = returnCard.CardLevel;
                cData.CardType = CardType.Character;
                cData.CardStock = new Currency(_stock);
            }
            else
            {
                // Reached when newCard is false and unowned characters remain. Owned characters
                // are still preferred here, and an unowned one is granted only when the player
                // owns none of this rank.
                if(_ownedCharacter.Count != 0)
                {
                    int _randomIndex = UnityEngine.Random.Range(0, _ownedCharacter.Count);

                    if (!CardInventory.Exists(c => c.CardID == _ownedCharacter[_randomIndex].ID))
                    {
                        returnData.NewCard = true;
                    }

                    returnCard = AddCard(_ownedCharacter[_randomIndex].ID, CardType.Character, _stock);

                    cData = new CardData();
                    cData.CardID = returnCard.CardID;
                    cData.CardLevel = returnCard.CardLevel;
                    cData.CardType = CardType.Character;
                    cData.CardStock = new Currency(_stock);
                }
                else
                {
                    int _randomIndex = UnityEngine.Random.Range(0, _rankedCharacterList.Count);

                    if (!CardInventory.Exists(c => c.CardID == _rankedCharacterList[_randomIndex].ID))
                    {
                        returnData.NewCard = true;
                    }

                    returnCard = AddCard(_rankedCharacterList[_randomIndex].ID, CardType.Character, _stock);

                    cData = new CardData();
                    cData.CardID = returnCard.CardID;
                    cData.CardLevel = returnCard.CardLevel;
                    cData.CardType = CardType.Character;
                    cData.CardStock = new Currency(_stock);
                }
            }



            returnData.CardData = cData;
            return returnData;
        }

        /// <summary>
        /// Same selection as GenerateRandomCharacterCard, but it works over the rank's spell
        /// resources and records CardType.Spell.
        /// </summary>
        private CardRewardData GenerateRandomSpellCard(Boolean newCard, CharacterRank _rank, int _stock, List<string> CharacterSkip)
        {
            CardRewardData returnData = new CardRewardData();
            List<SpellBehavior> _ownedCharacter = new List<SpellBehavior>();
            List<SpellBehavior> _rankedCharacterList = GlobalManager.Instance.m_Resource.GetRankedSpellResourceList(_rank);


            CardData cData;
            CardData returnCard;

            for (int i = 0; i < _rankedCharacterList.Count; i++)
            {
                if (HasCard(_rankedCharacterList[i].ID))
                {
                    _ownedCharacter.Add(_rankedCharacterList[i]);
                }
            }

            for (int i = 0; i < _ownedCharacter.Count; i++)
            {
                _rankedCharacterList.Remove(_ownedCharacter[i]);
            }

            if (CharacterSkip != null)
            {
                for (int i = 0; i < CharacterSkip.Count; i++)
                {
                    // Unlike the character version, each list guards itself: a skipped id is
                    // removed only while its own list has more than one entry, whatever the other
                    // list holds. For example, one unowned spell S plus two owned spells with skip
                    // [S] keeps S.
                    if (_rankedCharacterList.Exists(c => c.ID == CharacterSkip[i]) && _rankedCharacterList.Count > 1)
                    {
                        int _index = _rankedCharacterList.FindIndex(c => c.ID == CharacterSkip[i]);

                        _rankedCharacterList.RemoveAt(_index);
                    }

                    if (_ownedCharacter.Exists(c => c.ID == CharacterSkip[i]) && _ownedCharacter.Count > 1)
                    {
                        int _index = _ownedCharacter.FindIndex(c => c.ID == CharacterSkip[i]);

                        _ownedCharacter.RemoveAt(_index);
                    }
                }
            }


            if (newCard == true && _rankedCharacterList.Count != 0)
            {
                int _randomIndex = UnityEngine.Random.Range(0, _rankedCharacterList.Count);

                if (!CardInventory.Exists(c => c.CardID == _rankedCharacterList[_randomIndex].ID))
                {
                    returnData.NewCard = true;
                }

                returnCard = AddCard(_rankedCharacterList[_randomIndex].ID, CardType.Spell, _stock);

                cData = new CardData();
                cData.CardID = returnCard.CardID;
                cData.CardLevel = returnCard.CardLevel;
                cData.CardType = CardType.Spell;
                cData.CardStock = new Currency(_stock);
            }
            else if(_rankedCharacterList.Count == 0)
            {
                int _randomIndex = UnityEngine.Random.Range(0, _ownedCharacter.Count);

                if (!CardInventory.Exists(c => c.CardID == _ownedCharacter[_randomIndex].ID))
                {
                    returnData.NewCard = true;
                }

                returnCard = AddCard(_ownedCharacter[_randomIndex].ID, CardType.Spell, _stock);

                cData = new CardData();
                cData.CardID = returnCard.CardID;
                cData.CardLevel = returnCard.CardLevel;
                cData.CardType = CardType.Spell;
                cData.CardStock = new Currency(_stock);
            }
            else
            {
                if (_ownedCharacter.Count != 0)
                {
                    int _randomIndex = UnityEngine.Random.Range(0, _ownedCharacter.Count);

                    if (!CardInventory.Exists(c => c.CardID == _ownedCharacter[_randomIndex].ID))
                    {
                        returnData.NewCard = true;
                    }

                    returnCard = AddCard(_ownedCharacter[_randomIndex].ID, CardType.Spell, _stock);

                    cData = new CardData();
                    cData.CardID = returnCard.CardID;
                    cData.CardLevel = returnCard.CardLevel;
                    cData.CardType = CardType.Spell;
                    cData.CardStock = new Currency(_stock);
                }
                else
                {
                    int _randomIndex = UnityEngine.Random.Range(0, _rankedCharacterList.Count);

                    if (!CardInventory.Exists(c => c.CardID == _rankedCharacterList[_randomIndex].ID))
                    {
                        returnData.NewCard = true;
                    }

                    returnCard = AddCard(_rankedCharacterList[_randomIndex].ID, CardType.Spell, _stock);

                    cData = new CardData();
                    cData.CardID = returnCard.CardID;
                    cData.CardLevel = returnCard.CardLevel;
                    cData.CardType = CardType.Spell;
                    cData.CardStock = new Currency(_stock);
                }
            }

            returnData.CardData = cData;
            return returnData;
        }
        // ## Card Function ## ===> END

        // ## Stage Save Function ## ===> START
        public Boolean HasStage(string _id)
        {
            return Stages.Exists(p => p.StageID == _id);
        }

        public Boolean CompleteStage(string _id)
        {
            // Adds a record once per stage id. Repeated completions change nothing, and the result
            // is always true.
            if(!Stages.Exists(p => p.StageID == _id))
            {
                Stages.Add(new StageSaveData(_id));
            }
            return true;
        }

        public Boolean HasStageEnemy(string _id)
        {
            return StagesEnemies.Exists(p => p.StageID == _id);
        }

        public List<CardData> GetStageEnemiesData(string _id)
        {
            if(HasStageEnemy(_id))
            {
                // Returns the stored list itself, so a caller's edits change the save. Returns
                // null when the stage has no record.
                return StagesEnemies.Find(p => p.StageID == _id).StageEnemy;
            }
            return null;
        }

        public String GetEnemyName(string _id)
        {
            if(HasStageEnemy(_id))
            {
                return StagesEnemies.Find(p => p.StageID == _id).EnemyName;
            }

            // Returns an empty string, not null, when no record exists, unlike
            // GetStageEnemiesData.
            return string.Empty;
        }

        public Boolean ReplaceEnemyName(string _id, string _name)
        {
			if(HasStageEnemy(_id))
			{
				StageEnemyData _enemies = StagesEnemies.Find(p => p.StageID == _id);

				// When no record exists for the id, the method returns false and creates nothing.
				_enemies.EnemyName = _name;
                return true;
			}

			return false;
        }

        public void AddStageEnemy(string _id, List<CardData> _enemies, Action OnComplete)
        {
            StageEnemyData _stageEnemy = new StageEnemyData(_id);

            _stageEnemy.StageEnemy = _enemies;

            // Appends without looking for an existing record. The lookups use Find, which returns
            // the first match, so a second record for the same id is stored but never read.
            // ReplaceStageEnemy changes an existing record instead.
            StagesEnemies.Add(_stageEnemy);

            if(OnComplete != null)
            {
                OnComplete();
            }
        }

        public Boolean AddStageEnemy(string _id, string _enemyName, List<CardData> _enemies)
        {
            StageEnemyData _stageEnemy = new StageEnemyData(_id);

            _stageEnemy.StageEnemy = _enemies;
            _stageEnemy.EnemyName = _enemyName;

            StagesEnemies.Add(_stageEnemy);

            return true;
        }

        public void ReplaceStageEnemy(string _id, List<CardData> _newEnemyData, Action<Boolean> OnComplete)
        {
            if(HasStageEnemy(_id))
            {
                StageEnemyData _stageEnemy = StagesEnemies.Find(p => p.StageID == _id);

                // The old list is cleared before the new one is assigned, so any other reference
                // to the previous list, such as one passed in earlier to AddStageEnemy, is emptied
                // too.
                _stageEnemy.StageEnemy.Clear();
                _stageEnemy.StageEnemy = _newEnemyData;

                if(OnComplete != null)
                {
                    OnComplete(true);
                }
            }
            else
            {
                if(OnComplete != null)
                {
                    // OnComplete receives false when the stage has no record, and no record is
                    // added in that case.
                    OnComplete(false);
                }
            }
        }
        // ## Stage Save Function ## ===> END
    }

    // Saving and loading manager, and also manage all global player data
    public class DataManager : BaseClass
	{
		// Local function and property
		[SerializeField]
		private SaveData m_SaveData;

        /// <summary>
        /// NewSaveData sets this to true when no save file existed, and this class never sets it
        /// back to false.
        /// </summary>
        public Boolean NewGame;

		// Constructor
		public DataManager()
		{}

		private String SaveDataPath
		{
			// One fixed file per install, and every save replaces it whole.
			get{ return Application.persistentDataPath + "/SaveData.dat"; }
		}

		public Boolean SaveDataCreated
		{
			get{ return File.Exists(SaveDataPath); }
		}

		public SaveData SaveData
		{
			get
			{
				// Lazy load: the first read before DoAwake loads the file or creates a starter
				// save, and later reads return the same instance.
				if(m_SaveData == null)
				{
					m_SaveData = LoadData();
				}
				return m_SaveData;
			}
		}

        /// <summary>
        /// Replaces only the in-memory data; the file changes at the next SaveGameData.
        /// </summary>
        public void SetSaveData(SaveData _data)
        {
            m_SaveData = _data;
        }


		// Local Function
		public void DoAwake()
        {
            // Loads every time it runs, replacing any instance the SaveData getter already loaded,
            // and does so before the UI reads resource values.
            m_SaveData = LoadData();
            UI.RefreshResourceText();

            // Only an exact empty string opens the name panel; a null UserName does not match.
            if (SaveData.PVPData.UserName == string.Empty)
            {
                UI.NameInputUI.OpenPanel();
            }
        }

        // Loading save data
        private SaveData LoadData()
		{
			if(SaveDataCreated)
            {
				BinaryFormatter bf = new BinaryFormatter();

				using FileStream file = File.Open(SaveDataPath, FileMode.Open);

				// BinaryFormatter rebuilds the whole object in one call without running its
				// constructor or field initializers, so a list or object stored as null stays null
				// until the checks below fill it in.
				SaveData saveData = (SaveData)bf.Deserialize(file);

                // A save with no stage recorded is moved to the first stage of the first chapter,
                // the same start NewSaveData uses.
                if (saveData.CurrentStage == string.Empty || saveData.CurrentStage == null)
                {	
                    saveData.CurrentChapter = "Chapter 1";
                    saveData.CurrentStage = "Chapter 1 - 1";
                }
                if (saveData.Tutorial == null)
                {
                    // This replacement matches NewSaveData's tutorial data except for
                    // CompletedTutorial, which the next block creates.
                    TutorialData _tData = new TutorialData();

                    _tData.TutorialActive = false;
                    _tData.LastTutorialID = string.Empty;
                    _tData.LastSubTutorialID = 0;
                    saveData.Tutorial = _tData;
                }

				if (saveData.Tutorial != null)
				{
					if (saveData.Tutorial.CompletedTutorial == null)
					{
						saveData.Tutorial.CompletedTutorial = new List<string>();
					}
					// Any tutorial left active at the last save is switched off on every load.
					saveData.Tutorial.TutorialActive = false;
				}

                if (saveData.StagesEnemies == null)
                {
                    saveData.StagesEnemies = new List<StageEnemyData>();
                }

                if (saveData.CardInventory != null && saveData.CardInventory.Count != 0)
                {
                    for (int i = 0; i < saveData.CardInventory.Count; i++)
                    {
                        // In loaded inventories these four ids are changed from Character to
                        // Spell; entries already typed Spell are left alone.
                        if(saveData.CardInventory[i].CardID == "Liquid Splash" || 
                           saveData.CardInventory[i].CardID == "Fire Bolt" ||
                           saveData.CardInventory[i].CardID == "Thunder Storm" ||
                           saveData.CardInventory[i].CardID == "Hand Crusher")
                        {
                            if(saveData.CardInventory[i].CardType == CardType.Character)
                            {
                                saveData.CardInventory[i].CardType = CardType.Spell;
                            }
                        }
                    }
                }

                if (saveData.PVPData == null)
                {
                    saveData.PVPData = new PVPData();
                }

                if(saveData.PVPData != null && saveData.PVPData.PVPRewardedID == null)
                {
                    saveData.PVPData.PVPRewardedID = new List<string>();
                }

				saveData.RateReviewCounter = 2;

                file.Close();

				return saveData;
			}
			else
			{
				return NewSaveData();
			}
		}

        // When save file not exist yet, create new
        private SaveData NewSaveData()
		{
			NewGame = true;
			BinaryFormatter bf = new BinaryFormatter();
			// File.Create creates or truncates the file, so the starter save is on disk right away
			// and SaveDataCreated is true from then on.
			FileStream file = File.Create(SaveDataPath);

			SaveData saveData = new SaveData();

			// Define initialization data

			for(int i = 0; i < 6; i++)
			{
				// Fills all six party slots with empty strings so that ActivateCard and
				// DeactivateCard can use indices 0 to 5.
				saveData.Party.Add(string.Empty);
			}

			saveData.PlayerLevel = new Currency(1);
            saveData.Coins = new Currency(8000);
            saveData.CoinsHstory = new Currency(8000);
            saveData.Gems = new Currency(50);
            saveData.GemsHistory = new Currency(50);
            saveData.GemsVIPHistory = new Currency(0);
			saveData.Experience = new Currency(0);

            saveData.VipLevel = 1;

            saveData.GoogleSignIn = false;

            saveData.languageId = 0; 

            // Three starter characters fill party slots 0 to 2, leaving slots 3 to 5 empty. The
            // Fire Bolt spell is owned but not placed in the party.
            saveData.AddCard("Orange Magma", CardType.Character, 1);
			saveData.ActivateCard("Orange Magma", 0);
			saveData.AddCard("Red Bucket", CardType.Character, 1);
			saveData.ActivateCard("Red Bucket", 1);
			saveData.AddCard("Yellow Crusher", CardType.Character, 1);
			saveData.ActivateCard("Yellow Crusher", 2);
            saveData.AddCard("Fire Bolt", CardType.Spell, 1);

            saveData.CurrentChapter = "Chapter 1";
            saveData.CurrentStage = "Chapter 1 - 1";

            saveData.Berlangganan = false;
            saveData.OpenChestLangganan = false;
            saveData.VipChestHistory = 0;

            saveData.dailyRewardCounter = 0;
            // Records the local time of creation as the daily-reward date.
            saveData.currentDailyDate = System.DateTime.Now;

            TutorialData _tData = new TutorialData();

            _tData.TutorialActive = false;
            _tData.LastTutorialID = string.Empty;
            _tData.LastSubTutorialID = 0;
            _tData.CompletedTutorial = new List<string>();
            saveData.Tutorial = _tData;

            bf.Serialize(file, saveData);
			file.Close();

			return saveData;
		}

		public void SaveGameData(Boolean _checkTutorial = true, Action OnComplete = null)
		{
            BinaryFormatter bf = new BinaryFormatter();
			// File.Create replaces any existing file, so what is written is the full current state
			// and not a merge with the old save.
			FileStream file = File.Create(SaveDataPath);

			bf.Serialize(file, m_SaveData);
			file.Close();

			// OnComplete runs only after the file is closed, so a callback that reads the file
			// sees the new data.
			if(OnComplete != null)
			{
				OnComplete();
			}
		}
	}
}
