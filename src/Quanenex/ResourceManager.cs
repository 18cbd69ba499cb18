/*
 * Looks up character, spell and skill prefabs by ID or rank, creates character instances, applies
 * battle experience to saved cards, and builds a random enemy team scaled to a player's team.
 * increaseCharacterXP reads the saved card inventory and prices each level through
 * GetCharacterRank and GetCharacterUpgradeRequirement. It adds the experience, then refreshes one
 * progress card on the victory screen. The public GetCharacterWithPower sorts the player's cards
 * into rank buckets and works out one enemy level per bucket from the power range. It hands each
 * slot to the private overload, which picks a random prefab of that rank while a shared skip list
 * keeps character IDs from repeating.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;

namespace Quanenex
{
    public class ResourceManager: BaseClass
    {
        /// <summary>
        /// Power per rank bucket. It is the divisor that turns half the power range into a base
        /// enemy level: bucket 1 uses 60, bucket 2 uses 90, bucket 3 uses 150, and bucket 4 or any
        /// other bucket uses 225.
        /// </summary>
        private const int Normal_Rank_Power = 60;
        private const int Rare_Rank_Power = 90;
        private const int Epic_Rank_Power = 150;
        private const int Jawara_Rank_Power = 225;

        [Header("Material")]
        public Material MaterialNormalUI;
        public Material MaterialGreyscaleUI;

        [Header("Testing")]
        public int TestingCharacterPower;
        public int TestingMaxCharacter;
        public List<CardData> TestingCardData;

        [SerializeField]
        private List<BasicBehaviour> CharacterPrefab = new List<BasicBehaviour>();

        [SerializeField]
        private List<SpellBehavior> SpellPrefab = new List<SpellBehavior>();

        [SerializeField]
        private List<CharacterSkillResource> CharacterSkill = new List<CharacterSkillResource>();

        [SerializeField]
        int[] CharacterUpgradeRequirement;
        
        public StageResourceList StageResource;
        public PlayerResourceList PlayerResource;
        public CharacterResourceList CharacterResource;
        public RewardPVPResources PVPRewardResource;

        public StageResourceData currentStageData;
        public int[] levelTreshold;

        /// <summary>
        /// Offsets drawn at random when an enemy's level times its rank power exceeds the maximum
        /// power, so such a level drops by 0, 1 or 2.
        /// </summary>
        private int[] negativeLevel = new int[] { -2, -1, 0 };
        /// <summary>
        /// Scratch list reused by the private GetCharacterWithPower; it is cleared before each
        /// filtering pass, so nothing carries over between picks.
        /// </summary>
        private List<BasicBehaviour> _charToBeRemoved = new List<BasicBehaviour>();

        #region Game Resource Function
        /// <summary>
        /// Returns the first character prefab with this ID, or null when none matches.
        /// </summary>
        public BasicBehaviour GetCharacterResource(string id)
        {
            return CharacterPrefab.Find(c => c.ID == id);
        }
        /// <summary>
        /// FindAll returns a new list, so callers may remove entries without touching
        /// CharacterPrefab.
        /// </summary>
        public List<BasicBehaviour> GetRankedCharacterResourceList(CharacterRank _rank)
        {
            return CharacterPrefab.FindAll(c => c.GetStats().Rank == _rank);
        }
        /// <summary>
        /// Creates a copy of the matching prefab with its Anim object inactive and passes it to the
        /// callback; an unknown ID creates nothing and never calls back.
        /// </summary>
        public void GetCharacter(string id, Action<BasicBehaviour> OnInstantiated)
        {
            BasicBehaviour ResourceChar = CharacterPrefab.Find(b => b.ID == id);

            BasicBehaviour TempChar = null;
            if(ResourceChar != null)
            {       
                TempChar = Instantiate(ResourceChar);
                TempChar.Anim.gameObject.SetActive(false);

                if(OnInstantiated != null)
                {
                    OnInstantiated(TempChar);
                }
            }
        }
        /// <summary>
        /// The level is used as an index into the rank's price table and clamped to its last entry,
        /// so levels past the table reuse the final price.
        /// </summary>
        public int GetCharacterUpgradeRequirement(int _level, CharacterRank _rank)
        {
            CharacterLevelResource CharacterRankLevelResource = this.CharacterResource.CharacterLevelResources.Find(c => c.Rank == _rank);
            int _requiredIndex = 0;

            if(CharacterRankLevelResource != null)
            {
                // The level is used as the index directly, so level 1 reads the second entry; with
                // a four-entry table, level 9 becomes index 3.
                _requiredIndex = _level;
                if(_requiredIndex >= CharacterRankLevelResource.TheResource.Count)
                {
                    _requiredIndex = CharacterRankLevelResource.TheResource.Count-1;
                }
            }
            Debug.Log(_requiredIndex);
            return CharacterRankLevelResource.TheResource[_requiredIndex].XpPrice;
        }
        /// <summary>
        /// Characters are checked before spells, so an ID present in both gets the character's
        /// rank, and an ID found in neither yields Alpha.
        /// </summary>
        public CharacterRank GetCharacterRank(string _ID)
        {
            BasicBehaviour tempBasicBehaviour = this.GetCharacterResource(_ID);
            SpellBehavior tempSpell = this.GetSpellResource(_ID);

            CharacterRank tempRank = CharacterRank.Alpha;
            if(tempBasicBehaviour != null)
            {
                tempRank = tempBasicBehaviour.GetStats().Rank;
            }
            else if(tempSpell != null)
            { 
                tempRank = tempSpell.GetStats().Rank; 
            }

            return tempRank;
        }
        /// <summary>
        /// Unlike GetCharacterRank, this looks only at spell prefabs.
        /// </summary>
        public CharacterRank GetSpellRank(string _ID)
        {
            SpellBehavior tempSpell = this.GetSpellResource(_ID);
            return tempSpell.GetStats().Rank;
        }
        /// <summary>
        /// Adds battle experience to the saved card with this ID, levels it up while the experience
        /// covers the price, and refreshes the party progress card at _index, which must be a valid
        /// index into partyProgressCard.
        /// </summary>
        public void increaseCharacterXP(string _id, int _xp, int _index)
        {
            // A null or empty ID changes nothing, not even the UI.
            if(_id == String.Empty || String.IsNullOrEmpty(_id) == true || _id == null)
            {   
                return;
            }

            CardData _theCardData = Data.SaveData.CardInventory.Find(c => c.CardID == _id);
            
            // The level-up label is reset before any experience is applied; only the UpgradeCard
            // callback below shows it again.
            UI.FightWinUI.partyProgressCard[_index].levelUpLabel.SetActive(false);
            UI.FightWinUI.partyProgressCard[_index].gameObject.SetActive(true);
            
            // Level 40 is the cap: no experience is added.
            if(_theCardData.CardLevel.DisplayLong >= 40)
            {
                // Returning here also skips the icon, label and bar refresh further down.
                return;
            }

            // Set when the current level equals any entry in levelTreshold; experience can then be
            // stored, but the card does not level up in this method.
            bool isLevelMilestoneReached = false;

            for (int i = 0; i < levelTreshold.Length; i++)
            {
                if(_theCardData.CardLevel.DisplayLong == levelTreshold[i])
                {
                    isLevelMilestoneReached = true;
                }
            }

            if(isLevelMilestoneReached)//already reach milestone
            {
                // At a milestone, XP is added only while it is still below the current level's
                // price, so it can pass the price once. For example, with a price of 500 and 480
                // XP, a gain of 100 gives 580, and the next gain is refused.
                if(_theCardData.CardXP < GetCharacterUpgradeRequirement((int)_theCardData.CardLevel.DisplayLong, GetCharacterRank(_id)))
                {
                    _theCardData.CardXP += _xp;
                }
                else
                {
                    Debug.Log("Blocked ! please unlock hero level in Inventory Menu !!!");
                }
            }
            else
            {
                _theCardData.CardXP += _xp;
                Debug.Log(_id + " XP ditambah " + _xp);

                // Levels up repeatedly while experience covers the price, stopping at 10, 20 and
                // 30 (milestones) and at 40.
                while (_theCardData.CardXP >= GetCharacterUpgradeRequirement((int)_theCardData.CardLevel.DisplayLong, GetCharacterRank(_id)) && (_theCardData.CardLevel.DisplayLong != 10 && _theCardData.CardLevel.DisplayLong != 20 && _theCardData.CardLevel.DisplayLong != 30 && _theCardData.CardLevel.DisplayLong <= 40))
                {
                    // The while condition still admits level 40, so this break is what ends the
                    // loop there.
                    if(_theCardData.CardLevel.DisplayLong == 40)
                    {
                        break;
                    }
                    //Upgrade Card
                    Data.SaveData.UpgradeCard(_id, GetCharacterRank(_id), () =>
                    {
                        Debug.Log(_id + " Level Naek");
                        UI.FightWinUI.partyProgressCard[_index].levelUpLabel.SetActive(true);
                    });
                }
            }

                ///Update UI
            UI.FightWinUI.partyProgressCard[_index].gameObject.SetActive(true);
            // These four IDs are displayed as spells; every other ID is looked up as a character
            // prefab.
            if(_id == "Liquid Splash" || _id == "Fire Bolt" || _id == "Thunder Storm" || _id == "Hand Crusher")
            {
                SpellBehavior _tempSpell = Resources.GetSpellResource(_id);
                UI.FightWinUI.partyProgressCard[_index].icon.sprite = _tempSpell.GetStats().Icon;

                int _maxXP = Resources.GetCharacterUpgradeRequirement((int)_theCardData.CardLevel.DisplayLong, _tempSpell.GetStats().Rank);

                // The bar shows XP against the current level's price: 30 XP against a price of 120
                // fills it to 0.25, and any XP at or above the price fills it completely.
                float _progressXP = (float)_theCardData.CardXP / (float)_maxXP;
                
                UI.FightWinUI.partyProgressCard[_index].progressXPLabel.text = _theCardData.CardXP + "/" + _maxXP.ToString();
                UI.FightWinUI.partyProgressCard[_index].progressXPBar.fillAmount = _progressXP;
                UI.FightWinUI.partyProgressCard[_index].manaLabel.text = _tempSpell.GetStats().ManaUsage.ToString();
            }
            else
            {
                BasicBehaviour _tempCharacter = Resources.GetCharacterResource(_id);
                UI.FightWinUI.partyProgressCard[_index].icon.sprite = _tempCharacter.GetStats().GetIcon(1);


                int _maxXP = Resources.GetCharacterUpgradeRequirement((int)_theCardData.CardLevel.DisplayLong, _tempCharacter.GetStats().Rank);

                float _progressXP = (float)_theCardData.CardXP / (float)_maxXP;
                
                UI.FightWinUI.partyProgressCard[_index].progressXPLabel.text = _theCardData.CardXP + "/" + _maxXP.ToString();
                UI.FightWinUI.partyProgressCard[_index].progressXPBar.fillAmount = _progressXP;
                UI.FightWinUI.partyProgressCard[_index].manaLabel.text = _tempCharacter.GetStats().ManaUsage.ToString();
            }

            // Shows the level after any level-ups made in the loop above.
            UI.FightWinUI.partyProgressCard[_index].levellabel.text = "LVL " + _theCardData.CardLevel.DisplayLong;

            // DOTween's DOText types the gain into the label over 2 seconds, with scrambled
            // characters.
            UI.FightWinUI.partyProgressCard[_index].xpIncreaseLabel.DOText("EXP :+" + _xp, 2, false, ScrambleMode.All);
        }

        /// <summary>
        /// Returns one enemy card per player card, in descending rank order rather than the
        /// player's order. Each player card's rank bucket sets a base level from half the power
        /// range. That level is shifted at random and clamped to 1 to 40, and the highest-ranked
        /// slots are lowered further.
        /// </summary>
        public List<CardData> GetCharacterWithPower(int _minPower, int _maxPower, List<CardData> _playerCard)
        {
            List<string> _skipCharacter = new List<string>();
            List<CardData> _tempCards = new List<CardData>();

            List<int> _numericClassType = new List<int>();
            List<int> _level = new List<int>();
            List<CardType> _cardTypes = new List<CardType>();
            List<object> _classType = new List<object>();
            
            // The number of leading slots, which are the highest-ranked after sorting, that lose a
            // third of their level: 3 for six cards, 2 for five, and 1 otherwise.
            int _loweredSlots = 0;
            if(_playerCard.Count == 6)
            {
                _loweredSlots = 3;
            }
            else if(_playerCard.Count == 5)
            {
                _loweredSlots = 2;
            }
            else
            {
                _loweredSlots = 1;
            }
            
            // Half the power range, rounded: a minimum of 200 and a maximum of 800 give 300.
            int _roundedMaxPower = Mathf.RoundToInt((_maxPower - _minPower) / 2f);

           for (int i = 0; i < _playerCard.Count; i++)
            {
                // Buckets 1 to 4 follow the ranks Basic, Alpha and Beta, then any other rank; a
                // card whose ID matches no prefab stays at 0.
                int _rankBucket = 0;
                if(_playerCard[i].CardType == CardType.Character)
                {
                   BasicBehaviour _character = GetCharacterResource(_playerCard[i].CardID);
                    if(_character != null)
                    {
                        if(_character.GetStats().Rank == CharacterRank.Basic)
                        {
                            _rankBucket = 1;
                        }
                        else if(_character.GetStats().Rank == CharacterRank.Alpha)
                        {
                            _rankBucket = 2;
                        }
                        else if(_character.GetStats().Rank == CharacterRank.Beta)
                        {
                            _rankBucket = 3;
                        }
                        else
                        {
                            _rankBucket = 4;
                        }
                    }
                }
                else
                {
                    SpellBehavior _spell = GetSpellResource(_playerCard[i].CardID);
                    if(_spell != null)
                    {
                        if(_spell.GetStats().Rank == CharacterRank.Basic)
                        {
                            _rankBucket = 1;
                        }
                        else if(_spell.GetStats().Rank == CharacterRank.Alpha)
                        {
                            _rankBucket = 2;
                        }
                        else if(_spell.GetStats().Rank == CharacterRank.Beta)
                        {
                            _rankBucket = 3;
                        }
                        else
                        {
                            _rankBucket = 4;
                        }
                    }
                }
                _numericClassType.Add(_rankBucket);
            }

            // Buckets are sorted descending; _cardOrder holds the player cards in the same order,
            // so each bucket keeps its own card's type and object type below.
            List<int> _cardOrder = Enumerable.Range(0, _numericClassType.Count).OrderByDescending(c => _numericClassType[c]).ToList();
            // SortCharacterRank orders descending, and equal buckets hold the same value, so the
            // sorted list still matches _cardOrder position by position.
            _numericClassType.Sort(SortCharacterRank);

           for (int i = 0; i < _numericClassType.Count; i++)
            {
                // Each enemy slot takes the card type of the player card at the same rank
                // position, and keeps that player card as the object whose type the hero pick must
                // match.
                _cardTypes.Add(_playerCard[_cardOrder[i]].CardType);
                _classType.Add(_playerCard[_cardOrder[i]]);

                 int _enemyLevel = 0;
                 int _rankPower = 0;
                
                // A bucket of 0 falls through to the last branch and uses 225.
                if(_numericClassType[i] == 1)
                {
                    _rankPower = Normal_Rank_Power;
                }
                else if(_numericClassType[i] == 2)
                {
                    _rankPower = Rare_Rank_Power;
                }
                else if(_numericClassType[i] == 3)
                {
                    _rankPower = Epic_Rank_Power;
                }
                else
                {
                    _rankPower = Jawara_Rank_Power;
                }


                // With a minimum of 200 and a maximum of 800, bucket 1 gives floor(300/60) = 5 and
                // bucket 4 gives floor(300/225) = 1; a result of 0 is raised to 1.
                _enemyLevel = Mathf.FloorToInt((float)_roundedMaxPower / (float)_rankPower);
                if(_enemyLevel == 0)
                {
                    _enemyLevel = 1;
                }



                // Compares against the full max power: within it the level gains 0 to 2, otherwise
                // it shifts by -2 to 0. Levels are clamped to 1 to 40.
                if((_enemyLevel * _rankPower) <= _maxPower)
                {
                    // Random.Range with int arguments excludes the upper bound, so 0, 1 or 2 is
                    // added. For bucket 1 above, 5 × 60 = 300 ≤ 800, so the level ends up between
                    // 5 and 7.
                    int _randomIndex = UnityEngine.Random.Range(0,3);
                    _enemyLevel+= _randomIndex;
                }
                else
                {
                    // For example, with a minimum of 0 and a maximum of 100, bucket 4 starts at
                    // level 1 and 225 > 100, so it gets -2 to 0; the clamp below returns it to 1.
                    int _randomIndex = UnityEngine.Random.Range(0, negativeLevel.Length);
                    int _plusMin = negativeLevel[_randomIndex];
                    _enemyLevel += _plusMin;
                }

                if(_enemyLevel > 40)
                {
                    _enemyLevel = 40;
                }
                else if(_enemyLevel < 1)
                {
                    _enemyLevel = 1;
                }
                
                _level.Add(_enemyLevel);
            }

            //take out 1/3 level from min equality
            for (int i = 0; i < _loweredSlots; i++)
            {
                // _level[i]/3 is integer division, so the reduction is floored before RoundToInt:
                // level 7 loses 2 and becomes 5, while a level below 3 loses nothing.
                int _thirds = Mathf.RoundToInt(_level[i]/3);
                _level[i]-= _thirds;
            }

            //get last equlity
            List<int> _epic = _numericClassType.FindAll(r => r == 4);
            List<int> _rare = _numericClassType.FindAll(r => r == 3);
            List<int> _alpha = _numericClassType.FindAll(r => r == 2);
            List<int> _normal = _numericClassType.FindAll(r => r == 1);

            int _setBinChangerMinLevel = -1;
            int _setBinChangerMaxLevel = -1;

            if(_normal != null && _normal.Count > 0 && _normal.Count == _playerCard.Count)
            {
                _setBinChangerMinLevel = 1;
                _setBinChangerMaxLevel = 2;
            }
            if(_alpha != null && _alpha.Count > 0 && _alpha.Count == _playerCard.Count)
            {
                _setBinChangerMinLevel = 2;
                _setBinChangerMaxLevel = 3;
            }
            if(_alpha != null && _alpha.Count > 0 && _rare != null && _rare.Count > 0)
            {
                if(_normal != null && _normal.Count > 0)
                {
                    _setBinChangerMinLevel = 1;
                    _setBinChangerMaxLevel = 2;
                }
                else
                {
                    _setBinChangerMinLevel = 2;
                    _setBinChangerMaxLevel = 3;
                }
            }
            if(_rare != null && _rare.Count > 0 && _epic != null && _epic.Count > 0)
            {
                if(_normal != null && _normal.Count > 0)
                {
                    _setBinChangerMinLevel = 1;
                    _setBinChangerMaxLevel = 2;
                }
                else if(_alpha != null && _alpha.Count > 0)
                {
                    _setBinChangerMinLevel = 2;
                    _setBinChangerMaxLevel = 3;
                }
                else
                {
                    _setBinChangerMinLevel = 3;
                    _setBinChangerMaxLevel = 4;
                }
            }

            // Each pick's ID joins _skipCharacter, so later character slots of the same rank avoid
            // it while other heroes of that rank remain.
            for (int i = 0; i < _numericClassType.Count; i++)
            {
                CardData _CardDatas = this.GetCharacterWithPower(_cardTypes[i], _numericClassType[i], _level[i], _classType[i], _skipCharacter);
               
                _skipCharacter.Add(_CardDatas.CardID);
                _tempCards.Add(_CardDatas);
            }
            return _tempCards;
        }
        /// <summary>
        /// Descending comparer for List.Sort, so higher buckets come first.
        /// </summary>
        private int SortCharacterRank(int _l1, int _l2)
        {
            return _l2.CompareTo(_l1);
        }

        /// <summary>
        /// Creates an enemy card with the given level and card type, and picks a random prefab ID
        /// for the bucket's rank: 2 is Alpha, 3 is Beta, 4 is Omega, and anything else is Basic.
        /// </summary>
        private CardData GetCharacterWithPower(CardType _cardType, int _rank, int _level, object _classType, List<string> _skipCharacter)
        {
            CardData _tempCard = new CardData();
            _tempCard.CardLevel = new Currency(_level);
            _tempCard.CardType = _cardType;
            
            CharacterRank _tempRank = CharacterRank.Basic;
            if(_rank == 2)
            {
                _tempRank = CharacterRank.Alpha;
            }
            else if(_rank == 3)
            {
                _tempRank = CharacterRank.Beta;
            }
            else if(_rank == 4)
            {
                _tempRank = CharacterRank.Omega;
            }

            if(_cardType == CardType.Character)
            {
                Debug.Log("Ranknya : " + _tempRank);

                //check character lv
                List<BasicBehaviour> _character = this.GetRankedCharacterResourceList(_tempRank);
                //Character ToBeRemove
                if(_charToBeRemoved == null)
                {
                    _charToBeRemoved = new List<BasicBehaviour>();
                }
                _charToBeRemoved.Clear();

                /// Check Skip Character
                for (int i = 0; i < _character.Count; i++)
                {
                    if(_skipCharacter.Contains(_character[i].ID))
                    {
                        _charToBeRemoved.Add(_character[i]);
                    }
                }

                // Every hero of this rank already picked: the skip is dropped, so one repeats.
                if(_charToBeRemoved.Count != _character.Count)
                {
                    for (int i = 0; i < _charToBeRemoved.Count; i++)
                    {
                        _character.Remove(_charToBeRemoved[i]);
                    }
                }

                _charToBeRemoved.Clear();

                //Check Simuntanious Skill
                for (int i = 0; i < _character.Count; i++)
                {
                    // Marks heroes whose runtime type differs from that of _classType; as with the
                    // skip filter, nothing is removed when every hero is marked.
                    if(_character[i].GetType() != _classType.GetType())
                    {
                        _charToBeRemoved.Add(_character[i]);
                    }
                }

                //Check if out of charater
                if(_charToBeRemoved.Count != _character.Count)
                {
                    for (int i = 0; i < _charToBeRemoved.Count; i++)
                    {
                        _character.Remove(_charToBeRemoved[i]);
                    }
                }
                
                Debug.Log("total _availablechar : " + _character.Count);
                // The list is empty only when the rank has no hero at all; the spell branch
                // likewise needs a spell of the rank.
                BasicBehaviour _tempChar = _character[UnityEngine.Random.Range(0, _character.Count)];
                _tempCard.CardID = _tempChar.ID;
            }
            else
            {
                List<SpellBehavior> _spell = this.GetRankedSpellResourceList(_tempRank);
                // Spells are drawn from the rank without the skip list, so the same spell can fill
                // several slots.
                SpellBehavior _tempSpell = _spell[UnityEngine.Random.Range(0, _spell.Count)];
                _tempCard.CardID = _tempSpell.ID;
            }

            return _tempCard;
        }

        /// <summary>
        /// Returns the skill resource with this ID, or null when none matches.
        /// </summary>
        public CharacterSkillResource GetSkill(string id)
        {
            return CharacterSkill.Find(c => c.ID == id);
        }

        public SpellBehavior GetSpellResource(string id)
        {
            return SpellPrefab.Find(s => s.ID == id);
        }
        public List<SpellBehavior> GetRankedSpellResourceList(CharacterRank _rank)
        {
            return SpellPrefab.FindAll(s => s.GetStats().Rank == _rank);
        }
        #endregion
    }
}
