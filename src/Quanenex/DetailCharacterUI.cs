/*
 * Shows the detail panel for one card, either a character or a spell, and handles the actions
 * taken from it: level upgrade, buying extra frames, evolving and viewing skill details. OpenPanel
 * animates the panel in and calls RefreshUI. RefreshUI looks up the card's resource, fills every
 * stat label, star, skill slot and price, and caches the card, level, rank and prices in fields.
 * UpgradeCard, BuyFrame and the evolve buttons read those cached fields, so RefreshUI must have
 * run for the current card first. Upgrade and buy call RefreshUI again to redraw.
 * ShowCharacterBody and HideCharacterBody switch the body object that matches the level tier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    public class DetailCharacterUI : BaseClass
    {
        [Header("Panels")]
        public Image Background;
        public CanvasGroup Container;
        public Sprite CoinsIcon;
        public Sprite GemsIcon;
        [Header("UI")]
        public Text CharName;
        public Text Class;
        public Text Faction;
        public Text Health;
        public Text HealthPlus;
        public Text Attack;
        public Text AttackPlus;
        public Text AttackSpeed;
        public Text MovementSpeed;
        public Text Cooldown;
        public Button[] SkillsButton;
        public Image[] SkillsImage;
        public CardSkillUIItem[] SkillCardUI;
        public Image[] Stars;
        public Text Ranks;
        public Text Level;
        public Text LevelUpdateRequirement;
        public Image LevelUpdateRequirementBar;
        public Button LevelUpgradeButton;
        public Text LevelUpgradePrice;
        public Text LevelUpgradePriceGold;
        public Text frameAmountLabel;
        public GameObject LevelFrameParent;
        public Button LevelFrameBuyButton;
        public Text LevelFrameBuyPrice;
        public Image LevelFrameBuyIcon;
        public Button CloseButton;
        /// <summary>
        /// Per-card body sets matched by ID; each entry's Object array holds one variant per level
        /// tier. The first entry is the fallback when no ID matches, so the list must not be empty.
        /// </summary>
        public List<CharacterIdleClass> CharacterBodies;
        /// <summary>
        /// Card currently shown; set by RefreshUI and read by the upgrade, buy and evolve handlers.
        /// </summary>
        private CardData CardData;
        private BasicBehaviour _CharResource;
        private SpellBehavior _SpellResource;
        private List<CharacterSkillResource> _SkillResources;

        [Header("Skill Detail UI")]
        [SerializeField]
        private CanvasGroup SkillDetailPanel;
        [SerializeField]
        private Text SkillNameText;
        [SerializeField]
        private Text SkillDescriptionText;

        private string FIGHTTER_FACTION = "Fighter";
        private string RANGE_FACTION = "Range";
        private string TANK_FACTION = "Tank";
        /// <summary>
        /// Used as the spell class and faction label when the active language is English.
        /// </summary>
        private string SIHIR_FACTION = "Sihir";
        /// <summary>
        /// Placeholder text for stats a spell card does not have.
        /// </summary>
        private string NONE = "-";

        /// <summary>
        /// Body set for the shown card; ShowCharacterBody and HideCharacterBody act only on this
        /// entry.
        /// </summary>
        CharacterIdleClass CurrentCharacterBodies;
        /// <summary>
        /// Level cached by RefreshUI so ShowCharacterBody can pick the body variant.
        /// </summary>
        int currentCahracterLevel;
        /// <summary>
        /// Coin cost and frame (card stock) cost of the next upgrade, looked up by rank and level;
        /// both are reset to zero at the start of each refresh.
        /// </summary>
        int CurrentUpgradePrice;
        int CurrentUpgradePriceFrame;
        /// <summary>
        /// Price of one BuyFrame purchase, paid in coins for Basic rank and in gems otherwise.
        /// </summary>
        int CurrentFrameBuyPrice;
        /// <summary>
        /// Rank of the shown card, used for the XP requirement, upgrade permission and frame
        /// pricing.
        /// </summary>
        CharacterRank CurrentCardRank;

        //evolution robots
        [Header("Evolution")]
        public string robot1ID;
        public string robot2ID;
        public GameObject buttonEvolve;

        public Text robot1id;
        public Text robot1FrameLabel;
        public Text robot2id;
        public Text robot2FrameLabel;
        public Text robotFinalid;
        public Text robotFinalFrameLabel;
        public Button evolveCoin;
        public Button evolveGem;
        public Image robot1Icon;
        public Image robot2Icon;
        public Image robotFinalIcon;

        // Use this for initialization
        void Start()
        {
            // Listeners are added once here, so each handler works on whatever card the last
            // RefreshUI cached.
            CloseButton.onClick.AddListener(ClosePanel);
            LevelUpgradeButton.onClick.AddListener(UpgradeCard);
            LevelFrameBuyButton.onClick.AddListener(BuyFrame);

            //evolution execution button
            evolveCoin.onClick.AddListener(EvolveExecute);
            evolveGem.onClick.AddListener(EvolveExecuteGems);
        }

        public void EvolveExecute()
        {
            // Same call as EvolveExecuteGems except for the final flag, which is false here and
            // true there; both use the card cached by RefreshUI.
            FindObjectOfType<EvolveManager>().EvolveMe(CardData.CardID, robot1ID, robot2ID, false);
        }

        public void EvolveExecuteGems()
        {
            FindObjectOfType<EvolveManager>().EvolveMe(CardData.CardID, robot1ID, robot2ID, true);
        }

        /// <summary>
        /// When _available is false, the level, frame count and purchase controls are hidden.
        /// _Player selects whether the DalangCostums effects are applied to the shown stats. Null
        /// data returns before any animation or sound.
        /// </summary>
        public void OpenPanel(CardData _data, bool _available = true, bool _Player = true)
        {
            if (_data == null) return;
            UI.OpenPanel(Background, Container, 1)
                .OnStart(() =>
                {
                    // While the inventory is open, its canvases stop overriding sorting so this
                    // panel can draw above them.
                    if (UI.InventoryUI.Background.gameObject.activeInHierarchy)
                    {
                        for (int i = 0; i < UI.InventoryUI.CanvasToDisable.Count; i++)
                        {
                            UI.InventoryUI.CanvasToDisable[i].overrideSorting = false;
                        }
                    }

                    Sound.PlayClickSound();
                    // The avatar body stays hidden while this panel is open; ClosePanel shows it
                    // again once its close animation completes.
                    UI.PVPUI.PlayerDetail.AvatarFullBody.SetActive(false);
                    RefreshUI(_data, _available, _Player);
                    UI.InventoryUI.CharSule.SetActive(false);
                })
                .OnMiddle(() =>
                {
                })
                .OnComplete(() =>
                {
                })
                .Start();
        }
        public void ClosePanel()
        {
            // The body is hidden at once, before the close animation starts.
            HideCharacterBody();
            UI.ClosePanel(Background, Container)
                .OnStart(() =>
                {
                    Sound.PlayCancelSound();
                    // Redraws whichever screen lies beneath: the inventory's card list and party
                    // side, or the fight screen reopened on its current stage; if neither is
                    // active, nothing is refreshed.
                    if (UI.InventoryUI.Background.gameObject.activeInHierarchy)
                    {
                        UI.InventoryUI.RefreshCardInventory();
                        UI.InventoryUI.RefreshPartySide();
                    }
                    else if (UI.FightUI.Background.gameObject.activeInHierarchy)
                    {
                        UI.FightUI.OpenFight(UI.FightUI.CurrentStageData);
                    }
                    else
                    {

                    }
                    
                    // Reverses the CharSule hide done in OpenPanel.
                    UI.InventoryUI.CharSule.SetActive(true);
                })
                .OnMiddle(() =>
                {
                })
                .OnComplete(() =>
                {
                    UI.PVPUI.PlayerDetail.AvatarFullBody.SetActive(true);
                })
                .Start();
        }

        /// <summary>
        /// Rebuilds the panel for _data from a clean state: all skill buttons and every body object
        /// are hidden and the upgrade prices are zeroed. The character or spell branch then fills
        /// the stats and caches rank and prices, and the shared tail fills name, level, XP bar and
        /// purchase controls. If no resource is found for the ID, the branch is skipped, the prices
        /// stay zero and CurrentCardRank keeps the previous card's value.
        /// </summary>
        public void RefreshUI(CardData _data, bool _available, bool _Player = true)
        {
            if (_data == null) return;

            CardData = _data;

            //evolution
            FindObjectOfType<EvolveManager>().getRobotData(CardData.CardID, robot1ID, robot2ID, robot1Icon, robot2Icon, robotFinalIcon, robot1id, robot2id, robotFinalid, robot1FrameLabel, robot2FrameLabel, robotFinalFrameLabel);

            // The level as shown to the player; 40 is the cap checked throughout this class.
            int _level = (int)_data.CardLevel.DisplayLong;

            currentCahracterLevel = _level;

            CurrentUpgradePrice = 0;
            CurrentUpgradePriceFrame = 0;

            for (int i = 0; i < SkillsButton.Length; i++)
            {
                SkillsButton[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < CharacterBodies.Count; i++)
            {
                for (int j = 0; j < CharacterBodies[i].Object.Length; j++)
                {
                    CharacterBodies[i].Object[j].SetActive(false);
                }
            }

            if (_data.CardType == CardType.Character)
            {
                _CharResource = Resources.GetCharacterResource(_data.CardID);
                if (_CharResource != null)
                {
                    // The class follows the exact runtime type: MeleeCharacter gives Fighter,
                    // RangedCharacter gives Range, and any other type, including subclasses of
                    // those two, gives Tank. The localized label is later passed to DalangCostums
                    // as the class.
                    if (_CharResource.GetType() == typeof(MeleeCharacter))
                    {
                        Class.text = Language.GetLocalizedText("di_class_Fighter");
                    }
                    else if (_CharResource.GetType() == typeof(RangedCharacter))
                    {
                        Class.text = Language.GetLocalizedText("di_class_Range");
                    }
                    else
                    {
                        Class.text = Language.GetLocalizedText("di_class_Tank");
                    }
                    // The faction key is the enum name with underscores turned into spaces,
                    // prefixed with di_faction_; an empty lookup falls back to that raw name.
                    string faction = _CharResource.GetStats().ras.Type.ToString().Replace('_', ' ');
                    string FactionLocal = Language.GetLocalizedText("di_faction_" + faction);
                    if (FactionLocal != string.Empty) faction = FactionLocal;
                    Faction.text = faction;

                    // Health compounds once per level above 1. With base 100 and multiplier 0.1,
                    // level 3 runs the loop twice: 100 to 110 to 121.
                    float baseHealth = 0;
                    baseHealth += _CharResource.GetStats().Health;
                    if (_level > 1)
                    {
                        for (int i = 1; i < _level; i++)
                        {
                            float Upgrade = baseHealth * _CharResource.GetStats().HealthMultiplier;
                            baseHealth += Upgrade;
                        }
                    }
                    // The next-level gain is the same step applied once more: 121 × 0.1 = 12.1,
                    // shown as "  +12". At level 40 or above it stays 0 and the plus label is
                    // cleared, as it also is for a zero or negative multiplier.
                    float ExpTemp = 0;
                    if (_level < 40)
                    {
                        ExpTemp = baseHealth * _CharResource.GetStats().HealthMultiplier;
                    }
                    // For the player's own card, the displayed health passes through DalangCostums
                    // with the class label; otherwise the raw compounded value is shown.
                    if (_Player)
                    {
                        Health.text = Mathf.RoundToInt(DalangCostums.getHeroHealthEffect(baseHealth, Class.text)).ToString();
                    }
                    else
                    {
                        Health.text = Mathf.RoundToInt(baseHealth).ToString();
                    }
                    if (ExpTemp > 0)
                    {
                        HealthPlus.text = "  +" + Mathf.RoundToInt(ExpTemp).ToString();
                    }
                    else
                    {
                        HealthPlus.text = string.Empty;
                    }

                    // Attack uses the same compounding and next-level preview as health, with
                    // AttackMultiplier in place of HealthMultiplier.
                    float baseDamage = 0;
                    baseDamage += _CharResource.GetStats().Attack;
                    if (_level > 1)
                    {
                        for (int i = 1; i < _level; i++)
                        {
                            float Upgrade = baseDamage * _CharResource.GetStats().AttackMultiplier;
                            baseDamage += Upgrade;
                        }
                    }
                    float ExpTempDamage = 0;
                    if (_level < 40)
                    {
                        ExpTempDamage = baseDamage * _CharResource.GetStats().AttackMultiplier;
                    }
                    if (_Player)
                    {
                        Attack.text = Mathf.RoundToInt(DalangCostums.getDamageEffect(baseDamage, Class.text)).ToString();
                    }
                    else
                    {
                        Attack.text = Mathf.RoundToInt(baseDamage).ToString();
                    }
                    if (ExpTempDamage > 0)
                    {
                        AttackPlus.text = "  +" + Mathf.RoundToInt(ExpTempDamage).ToString();
                    }
                    else
                    {
                        AttackPlus.text = string.Empty;
                    }

                    // Speed labels look up di_ plus the enum name with underscores as spaces, and
                    // fall back to that name when the lookup is empty.
                    string attackSpeed = _CharResource.GetStats().AttackSpeed.Type.ToString().Replace('_', ' ');
                    string attackSpeedLang = Language.GetLocalizedText("di_" + attackSpeed);
                    if (attackSpeedLang != string.Empty) attackSpeed = attackSpeedLang;
                    AttackSpeed.text = attackSpeed; ;
                    string movementSpeed = _CharResource.GetStats().MovementSpeed.Type.ToString().Replace('_', ' ');
                    string movementSpeedLang = Language.GetLocalizedText("di_" + movementSpeed);
                    if (movementSpeedLang != string.Empty) movementSpeed = movementSpeedLang;
                    MovementSpeed.text = movementSpeed;
                    // The flag given to GetCooldown is the inverse of _Player; the result is
                    // rounded to a whole number.
                    if (_Player)
                    {
                        Cooldown.text = Mathf.RoundToInt(_CharResource.GetStats().GetCooldown((int)_data.CardLevel.DisplayLong, false)).ToString();
                    }
                    else
                    {
                        Cooldown.text = Mathf.RoundToInt(_CharResource.GetStats().GetCooldown((int)_data.CardLevel.DisplayLong, true)).ToString();
                    }
                    // Falls back to the first body set when none has this card's ID.
                    CurrentCharacterBodies = CharacterBodies.Find(c => c.ID == _data.CardID);
                    if (CurrentCharacterBodies == null)
                    {
                        CurrentCharacterBodies = CharacterBodies[0];
                    }

                    // Stars and the frame currency icon follow rank: Alpha gets 2 stars, Beta and
                    // Omega get 3, and any other rank, Basic included, gets 1 star with the coin
                    // icon; the three named ranks show the gem icon.
                    int star = 0;
                    switch (_CharResource.GetStats().Rank)
                    {
                        default:
                            star = 1;
                            LevelFrameBuyIcon.sprite = CoinsIcon;
                            break;
                        case CharacterRank.Alpha:
                            star = 2;
                            LevelFrameBuyIcon.sprite = GemsIcon;
                            break;
                        case CharacterRank.Beta:
                            star = 3;
                            LevelFrameBuyIcon.sprite = GemsIcon;
                            break;
                        case CharacterRank.Omega:
                            star = 3;
                            LevelFrameBuyIcon.sprite = GemsIcon;
                            break;
                    }

                    // All stars are greyed first, then the first star entries get the normal
                    // material; Stars needs at least three entries.
                    for (int i = 0; i < Stars.Length; i++)
                    {
                        Stars[i].material = Resources.MaterialGreyscaleUI;
                    }
                    for (int i = 0; i < star; i++)
                    {
                        Stars[i].material = Resources.MaterialNormalUI;
                    }

                    // Rank label keys: Basic uses di_Common, Alpha di_Rare, Beta di_Legend, and
                    // any other rank di_Jawara.
                    if (_CharResource.GetStats().Rank == CharacterRank.Basic)
                    {
                        Ranks.text = Language.GetLocalizedText("di_Common");
                    }
                    else if (_CharResource.GetStats().Rank == CharacterRank.Alpha)
                    {
                        Ranks.text = Language.GetLocalizedText("di_Rare");
                    }
                    else if (_CharResource.GetStats().Rank == CharacterRank.Beta)
                    {
                        Ranks.text = Language.GetLocalizedText("di_Legend");
                    }
                    else
                    {
                        Ranks.text = Language.GetLocalizedText("di_Jawara");
                    }

                    // Kept for BuyFrame, UpgradeCard and the XP requirement lookup after this branch.
                    CurrentCardRank = _CharResource.GetStats().Rank;
                    // Prices for the next upgrade, from the current rank and level; UpgradeCard
                    // charges these.
                    CurrentUpgradePrice = Resources.CharacterResource.GetCardUpgradePrice(_CharResource.GetStats().Rank, _level);
                    CurrentUpgradePriceFrame = Resources.CharacterResource.GetCardUpgradePriceFrame(_CharResource.GetStats().Rank, _level);


                    // Skill resources are resolved in the stats' order, so index i pairs each
                    // resource with Skills[i] for its unlock level and with slot i of SkillsImage,
                    // SkillCardUI and SkillsButton. Those arrays must be at least as long as the
                    // skill list.
                    _SkillResources = new List<CharacterSkillResource>();
                    for (int i = 0; i < _CharResource.GetStats().Skills.Count; i++)
                    {
                        CharacterSkillResource skillRes = Resources.GetSkill(_CharResource.GetStats().Skills[i].SkillID);
                        _SkillResources.Add(skillRes);
                    }
                    for (int i = 0; i < _SkillResources.Count; i++)
                    {
                        SkillsImage[i].sprite = _SkillResources[i].Icon;
                        Debug.Log("Skill Res : " + _SkillResources[i].ID);
                        // A skill is unlocked once the card level reaches its MinLevel. Locked
                        // skills are greyed and carry their unlock level for the detail popup.
                        if (_CharResource.GetStats().Skills[i].MinLevel <= _level)
                        {
                            SkillCardUI[i].Available = true;
                            SkillsImage[i].material = Resources.MaterialNormalUI;
                        }
                        else
                        {
                            SkillCardUI[i].Available = false;
                            SkillCardUI[i].AvailableLevel = _CharResource.GetStats().Skills[i].MinLevel.ToString();
                            SkillsImage[i].material = Resources.MaterialGreyscaleUI;
                        }
                        SkillCardUI[i].SkillData = _SkillResources[i];
                        // Only slots that hold a skill are re-enabled; the rest stay hidden from
                        // the reset at the top.
                        SkillsButton[i].gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                // Spells have no health or speed stats, so those labels show the placeholder, and
                // class and faction both show the Sihir label.
                _SpellResource = Resources.GetSpellResource(_data.CardID);
                if (_SpellResource != null)
                {
                    CurrentCharacterBodies = CharacterBodies.Find(c => c.ID == _data.CardID);
                    if (CurrentCharacterBodies == null)
                    {
                        CurrentCharacterBodies = CharacterBodies[0];
                    }
                    string sihirFaction = SIHIR_FACTION;
                    // English keeps the literal constant; any other language uses the localized
                    // faction key.
                    if (Language.ActiveLanguage != Languages.English)
                    {
                        sihirFaction = Language.GetLocalizedText("di_faction_Sihir");
                    }
                    Class.text = sihirFaction;
                    Health.text = NONE;
                    HealthPlus.text = string.Empty;
                    AttackSpeed.text = NONE;
                    MovementSpeed.text = NONE;
                    Faction.text = sihirFaction;

                    // Same compounding and preview as the character attack, but the effect call
                    // receives the Sihir label as the class.
                    float baseDamage = 0;
                    baseDamage += _SpellResource.GetStats().Attack;
                    if (_level > 1)
                    {
                        for (int i = 1; i < _level; i++)
                        {
                            float Upgrade = baseDamage * _SpellResource.GetStats().AttackMultiplier;
                            baseDamage += Upgrade;
                        }
                    }
                    float ExpTempDamage = 0;
                    if (_level < 40)
                    {
                        ExpTempDamage = baseDamage * _SpellResource.GetStats().AttackMultiplier;
                    }
                    if (_Player)
                    {
                        Attack.text = Mathf.RoundToInt(DalangCostums.getDamageEffect(baseDamage, sihirFaction)).ToString();
                    }
                    else
                    {
                        Attack.text = Mathf.RoundToInt(baseDamage).ToString();
                    }
                    if (ExpTempDamage > 0)
                    {
                        AttackPlus.text = "  +" + Mathf.RoundToInt(ExpTempDamage).ToString();
                    }
                    else
                    {
                        AttackPlus.text = string.Empty;
                    }

                    // Unlike the character branch, the spell cooldown is not rounded and is shown
                    // in the float's default string form.
                    if (_Player)
                    {
                        Cooldown.text = _SpellResource.GetStats().GetCooldown((int)_data.CardLevel.DisplayLong, false).ToString();
                    }
                    else
                    {
                        Cooldown.text = _SpellResource.GetStats().GetCooldown((int)_data.CardLevel.DisplayLong, true).ToString();
                    }

                    int star = 0;
                    switch (_SpellResource.GetStats().Rank)
                    {
                        default:
                            star = 1;
                            LevelFrameBuyIcon.sprite = CoinsIcon;
                            break;
                        case CharacterRank.Alpha:
                            star = 2;
                            LevelFrameBuyIcon.sprite = GemsIcon;
                            break;
                        case CharacterRank.Beta:
                            star = 3;
                            LevelFrameBuyIcon.sprite = GemsIcon;
                            break;
                        case CharacterRank.Omega:
                            star = 3;
                            LevelFrameBuyIcon.sprite = GemsIcon;
                            break;
                    }

                    for (int i = 0; i < Stars.Length; i++)
                    {
                        Stars[i].material = Resources.MaterialGreyscaleUI;
                    }
                    for (int i = 0; i < star; i++)
                    {
                        Stars[i].material = Resources.MaterialNormalUI;
                    }
                    if (_SpellResource.GetStats().Rank == CharacterRank.Basic)
                    {
                        Ranks.text = Language.GetLocalizedText("di_Common");
                    }
                    else if (_SpellResource.GetStats().Rank == CharacterRank.Alpha)
                    {
                        Ranks.text = Language.GetLocalizedText("di_Rare");
                    }
                    else if (_SpellResource.GetStats().Rank == CharacterRank.Beta)
                    {
                        Ranks.text = Language.GetLocalizedText("di_Legend");
                    }
                    else
                    {
                        Ranks.text = Language.GetLocalizedText("di_Jawara");
                    }

                    // Spell cards use the same rank-based price tables as characters.
                    CurrentCardRank = _SpellResource.GetStats().Rank;
                    CurrentUpgradePrice = Resources.CharacterResource.GetCardUpgradePrice(_SpellResource.GetStats().Rank, _level);
                    CurrentUpgradePriceFrame = Resources.CharacterResource.GetCardUpgradePriceFrame(_SpellResource.GetStats().Rank, _level);
                }
            }

            // The name comes from the key c_ plus the card ID, or the raw ID when that lookup is
            // empty.
            string Name = _data.CardID;
            string charNameLocal = Language.GetLocalizedText("c_" + Name);
            if (charNameLocal != string.Empty) Name = charNameLocal;
            CharName.text = Name;
            
            Level.text = "Level " + _level.ToString()+"/ 40";

            // XP needed for the next level at this level and rank. The bar fill is XP divided by
            // that amount, so 30 of 60 fills half.
            int _levelUpgradeRequirement = Resources.GetCharacterUpgradeRequirement(_level, CurrentCardRank);

            LevelUpdateRequirement.text = _data.CardXP + "/" + _levelUpgradeRequirement.ToString();
            float _requirement = (float)_data.CardXP / _levelUpgradeRequirement;
            LevelUpdateRequirementBar.fillAmount = _requirement;

            // Owned cards show the level controls, and refreshUpgradeButton further limits the
            // upgrade button. At level 40 both purchase buttons are hidden and the price labels
            // keep their earlier text.
            if (_available)
            {
                LevelFrameBuyButton.gameObject.SetActive(true);
                refreshUpgradeButton(_data);
                LevelFrameParent.SetActive(true);
                Level.gameObject.SetActive(true);
                if (CardData.CardLevel.DisplayLong >= 40)
                {
                    LevelUpgradeButton.gameObject.SetActive(false);
                    LevelFrameBuyButton.gameObject.SetActive(false);
                }
                else
                {
                    // The frame price depends on how many times frames have already been bought
                    // for this card (CardStockBuyCount).
                    CurrentFrameBuyPrice = Resources.CharacterResource.GetCardFramePrice(CurrentCardRank, CardData.CardStockBuyCount);
                    LevelUpgradePrice.text = CurrentUpgradePriceFrame.ToString();
                    LevelUpgradePriceGold.text = CurrentUpgradePrice.ToString();
                    LevelFrameBuyPrice.text = CurrentFrameBuyPrice.ToString();
                }
                
                frameAmountLabel.text = _data.CardStock.DisplayLong.ToString();
            }
            else
            {
                LevelFrameBuyButton.gameObject.SetActive(false);
                LevelUpgradeButton.gameObject.SetActive(false);
                LevelFrameParent.SetActive(false);
                Level.gameObject.SetActive(false);
                frameAmountLabel.text = "0";
            }

            // The body is shown last, once CurrentCharacterBodies and the cached level are both
            // set for this card.
            ShowCharacterBody();
        }

        /// <summary>
        /// Picks one body variant by level tier: index 0 below 10, index 1 for 10–19, index 2 for
        /// 20–29, index 3 for 30–39, and index 4 for 40 and up. A set with fewer variants shows its
        /// last one, so level 35 with three variants shows index 2.
        /// </summary>
        void ShowCharacterBody()
        {
            if (CurrentCharacterBodies != null)
            {
                int idx = 0;
                if (currentCahracterLevel >= 10 && currentCahracterLevel < 20) idx = 1;
                else if (currentCahracterLevel >= 20 && currentCahracterLevel < 30) idx = 2;
                else if (currentCahracterLevel >= 30 && currentCahracterLevel < 40) idx = 3;
                else if (currentCahracterLevel >= 40) idx = 4;
                else idx = 0;

                // Clears any variant left from a previous level before enabling one.
                HideCharacterBody();

                if (idx < CurrentCharacterBodies.Object.Length)
                {
                    CurrentCharacterBodies.Object[idx].SetActive(true);
                }
                else
                {
                    CurrentCharacterBodies.Object[CurrentCharacterBodies.Object.Length - 1].SetActive(true);
                }
            }
        }

        void HideCharacterBody()
        {
            if (CurrentCharacterBodies != null)
            {
                for (int i = 0; i < CurrentCharacterBodies.Object.Length; i++)
                {
                    CurrentCharacterBodies.Object[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// The upgrade button appears only when the level exactly equals one of
        /// Resources.levelTreshold. Between those levels it stays hidden, and at 40 or above it is
        /// always hidden.
        /// </summary>
        private void refreshUpgradeButton(CardData card)
        {
            if (card.CardLevel.DisplayLong >= 40)
            {
                LevelUpgradeButton.gameObject.SetActive(false);
            }
            else
            {
                bool reached = false;
                for (int i = 0; i < Resources.levelTreshold.Length; i++)
                {
                    if (card.CardLevel.DisplayLong == Resources.levelTreshold[i])
                    {
                        reached = true;
                    }
                }

                if (reached)
                {
                    LevelUpgradeButton.gameObject.SetActive(true);
                    Debug.Log("harusnya muncul");
                }
                else
                {
                    LevelUpgradeButton.gameObject.SetActive(false);
                    Debug.Log("kaga muncul");
                }
            }
        }

        /// <summary>
        /// Requires SaveData.CanUpgradeCard for this card and rank, enough coins, and at least
        /// CurrentUpgradePriceFrame frames; if any check fails, a notification is shown and nothing
        /// changes.
        /// </summary>
        private void UpgradeCard()
        {
            Sound.PlayClickSound();
            if (Data.SaveData.CanUpgradeCard(CardData.CardID, CurrentCardRank))
            {
                if (Inventory.HaveEnoughCoins(CurrentUpgradePrice) && CardData.CardStock.DisplayLong >= CurrentUpgradePriceFrame)
                {
                    Sound.PlayUpgradeSound();

                    // Coins and frames are taken once, before the first UpgradeCard call.
                    Inventory.ReduceCoins(CurrentUpgradePrice);
                    CardData.CardStock.DecreaseBy(CurrentUpgradePriceFrame);


                    Data.SaveData.UpgradeCard(CardData.CardID, CurrentCardRank, () =>
                    {
                        RefreshUI(CardData, true, true);
                        Analytic.LogUpgradeCharacter(CardData.CardID, (int)CardData.CardLevel.DisplayLong);
                    });

                    // Further upgrades follow without any extra charge for as long as the card's
                    // XP meets the requirement for its current level and that level is not 10, 20,
                    // 30 or 40. Each call registers its own RefreshUI and analytics callback, and
                    // the game data is saved once after the loop.
                    while (CardData.CardXP >= Resources.GetCharacterUpgradeRequirement((int)CardData.CardLevel.DisplayLong, Resources.GetCharacterRank(CardData.CardID))&&
                        CardData.CardLevel.DisplayLong != 10 && CardData.CardLevel.DisplayLong != 20 && CardData.CardLevel.DisplayLong != 30 && CardData.CardLevel.DisplayLong != 40) {


                        Data.SaveData.UpgradeCard(CardData.CardID, CurrentCardRank, () =>
                        {
                            RefreshUI(CardData, true, true);
                            Analytic.LogUpgradeCharacter(CardData.CardID, (int)CardData.CardLevel.DisplayLong);
                        });
                       
                    }
                    Data.SaveGameData();
                }
                else
                {
                    Notif.ShowNotification("Coin or Cards not Enough !");
                }
            }
            else
            {
                Notif.ShowNotification("Card XP not Enough !");
            }
        }

        /// <summary>
        /// Buys frames for the shown card at CurrentFrameBuyPrice. VIP level above 4 gets 2 frames
        /// per purchase, otherwise 1. Basic rank pays in coins and every other rank in gems.
        /// Currency is taken only after AddCardFrame returns true; when it returns false, nothing
        /// is charged or saved and no message is shown.
        /// </summary>
        private void BuyFrame()
        {
            Sound.PlayClickSound();
            int _count = 1;
            if (VIP.VipLevel > 4)
            {
                _count = 2;
            }

            if (CurrentCardRank == CharacterRank.Basic)
            {
                if (Inventory.HaveEnoughCoins(CurrentFrameBuyPrice))
                {
                    if (Data.SaveData.AddCardFrame(CardData.CardID, _count))
                    {
                        Inventory.ReduceCoins(CurrentFrameBuyPrice);
                        RefreshUI(CardData, true, true);
                        Data.SaveGameData();
                    }
                }
                else
                {
                    Notif.ShowNotification(Language.GetLocalizedText("coinnotenough"));
                }
            }
            else
            {
                if (Inventory.HaveEnoughGems(CurrentFrameBuyPrice))
                {
                    if (Data.SaveData.AddCardFrame(CardData.CardID, _count))
                    {
                        Inventory.ReduceGems(CurrentFrameBuyPrice);
                        RefreshUI(CardData, true, true);
                        Data.SaveGameData();
                    }
                }
                else
                {
                    Notif.ShowNotification(Language.GetLocalizedText("gemnotenough"));
                }
            }
        }

        /// <summary>
        /// An empty _levelUnlock shows the description alone; otherwise the localized UnlockDiLevel
        /// text and the level are appended directly after it, with no separator added.
        /// </summary>
        public void ShowSkillDetail(string _skillName, string _skillDescription, string _levelUnlock)
        {
            Sound.PlayClickSound();
            SkillDetailPanel.gameObject.SetActive(true);
            SkillNameText.text = _skillName;
            if (_levelUnlock == string.Empty)
            {
                SkillDescriptionText.text = _skillDescription;
            }
            else
            {
                SkillDescriptionText.text = _skillDescription + Language.GetLocalizedText("UnlockDiLevel") + _levelUnlock;
            }
        }

        public void CloseSkillDetail()
        {
            SkillDetailPanel.gameObject.SetActive(false);
        }
    }
}
