/*
 * Builds the pre-battle screen that compares the player's party with an opponent and then hands
 * both sides to the battle loader. OpenPanel runs OpenFight, which reads the saved party into
 * PlayerCardsItem and sums a rank-times-level power for each side. It takes the enemy deck from
 * save data, or straight from the stage for PVP and unlimited stages, and fills the
 * FightCardUIItem slots. StartFight copies the stage, both card lists and the unlimited flag into
 * Loading.BattleBridgeData before LoadBattle. An opponent change, paid with gems or a rewarded ad,
 * regenerates the enemy deck, requests a new name and reopens the panel through
 * OnGetRandomNameComplete.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Quanenex
{
    /// <summary>
    /// One card slot on the fight screen. The CardData passed on by a click is whatever the last
    /// non-null Initialize stored, so a slot never initialized passes null.
    /// </summary>
    public class FightCardUIItem : BaseClass, UnityEngine.EventSystems.IPointerClickHandler
    {
        private CardData CardData;
        /// <summary>
        /// Set on the slot itself, not by Initialize. True turns on the XP bar, and the mana cost
        /// is always read with the negated flag, so player and enemy slots ask getManaUsage with
        /// opposite values.
        /// </summary>
        public bool PlayerCard;

        [Header("UI")]
        public GameObject ManaUsageParent;
        public Text ManaUsage;
        public Image CharacterBase;
        public Text Level;
        public GameObject LevelBarParent;
        public Text LevelBarText;
        public Image LevelBar;
        public GameObject LevelUpgradeIcon;
        public Button DetailButton;

        void Start()
        {
            DetailButton.onClick.AddListener(OpenDetail);
        }

        /// <summary>
        /// A null card returns at once and leaves every widget as it was. OpenFight therefore hides
        /// unused slots instead of passing null to them.
        /// </summary>
        public void Initialize(CardData _data)
        {
            if (_data != null)
            {
                ManaUsageParent.SetActive(true);
                Level.gameObject.SetActive(true);

                CardData = _data;
                int _requiredXP = 0;
                // Characters and spells come from separate resource tables, but both branches pass
                // their rank to the same GetCharacterUpgradeRequirement table to get the XP needed
                // at the current level.
                if (_data.CardType == CardType.Character)
                {
                    BasicBehaviour _characterBehaviour = Resources.GetCharacterResource(_data.CardID);
                    ManaUsage.text = _characterBehaviour.GetStats().getManaUsage(!PlayerCard) + "";
                    // Character icons are chosen by level, using CardLevel.DisplayLong cast to
                    // int. Spells use their single Icon.
                    CharacterBase.sprite = _characterBehaviour.GetStats().GetIcon((int)_data.CardLevel.DisplayLong);

                    _requiredXP = Resources.GetCharacterUpgradeRequirement((int)_data.CardLevel.DisplayLong, Resources.GetCharacterRank(_data.CardID));

                }
                else
                {
                    SpellBehavior _spellBehaviour = Resources.GetSpellResource(_data.CardID);
                    ManaUsage.text = _spellBehaviour.GetStats().getManaUsage(!PlayerCard) + "";
                    CharacterBase.sprite = _spellBehaviour.GetStats().Icon;
                    _requiredXP = Resources.GetCharacterUpgradeRequirement((int)_data.CardLevel.DisplayLong, Resources.GetSpellRank(_data.CardID));
                }

                Level.text = _data.CardLevel.Display;

                // Only player slots show the XP bar and upgrade icon. Enemy slots just hide the
                // bar's parent object.
                if (PlayerCard)
                {
                    LevelBarParent.SetActive(true);
                    long _currentXP = _data.CardXP;
                    LevelBarText.text = _currentXP + "/" + _requiredXP;
                    // Fill is XP over requirement, for example 30/120 gives 0.25.
                    float _value = (float)_currentXP / (float)_requiredXP;
                    // Both operands are cast to float before dividing, so the fill is fractional
                    // rather than truncated. Image.fillAmount clamps to 0..1, so XP above the
                    // requirement shows a full bar.
                    LevelBar.fillAmount = _value;
                    // The upgrade icon shows once XP reaches the requirement or more. For example,
                    // 120/120 shows it and 119/120 hides it.
                    if (_currentXP >= _requiredXP)
                    {
                        LevelUpgradeIcon.SetActive(true);
                    }
                    else
                    {
                        LevelUpgradeIcon.SetActive(false);
                    }
                }
                else
                {
                    LevelBarParent.SetActive(false);
                }
            }
        }

        public void OpenDetail()
        {
        }

        /// <summary>
        /// Clicking the slot opens the detail panel with PlayerCard passed for both flags.
        /// </summary>
        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            UI.CharacterDetailUI.OpenPanel(CardData, PlayerCard, PlayerCard);
        }
    }

    /// <summary>
    /// Keeps the preview state between opening the panel and starting a battle. PlayerCardsItem,
    /// EnemyCardsItem and CurrentStageData are set on each OpenFight and read later by StartFight
    /// and the opponent-change handlers.
    /// </summary>
    public class FightUI : BaseClass
    {
        public Animator Anim;
        /// <summary>
        /// Base power per card rank, multiplied by card level in OpenFight. Basic maps to 60, Alpha
        /// to 1200, and any other rank to 24000.
        /// </summary>
        private const int Normal_Rank_Power = 60;
        private const int Rare_Rank_Power = 1200;
        private const int Epic_Rank_Power = 24000;
        /// <summary>
        /// Read by OpenFight and StartFight, so it must be set before OpenPanel. It decides where
        /// the enemy deck comes from and which name plate and reward banner show.
        /// </summary>
        [HideInInspector]
        public bool UnlimitedStage;

        [Header("Panel")]
        public Image Background;
        public CanvasGroup Container;
        public Button FightButton;
        public Button CancelButton;
        public CanvasGroup CancelButtonCanvas;
        public Button PVPCancelButton;
        public CanvasGroup PVPCancelButtonCanvas;

        [Header("UI")]
        public Text PlayerNameText;
        public Text PlayerLevelText;
        public Text PlayerPowerText;
        public Text EnemyNameText;
        public Text EnemyLevelText;
        public Text EnemyPowerText;

        public GameObject RegularEnemyNamePlate;
        public GameObject UnlimitedEnemyNamePlate;

        public CanvasGroup UnlimitedRewardCanvas;
        public Text UnlimitedRewardText;

        public CanvasGroup ChangeOpponentCanvas;
        public Button ChangeOpponentWithGemsButton;
        public Button ChangeOpponentWithVideoAdsButton;

        public List<FightCardUIItem> PlayerCards;
        public List<FightCardUIItem> EnemyCards;

        private int CurrentPlayerPower;

        /// <summary>
        /// Stage from the last OpenFight. StartFight and both change-opponent paths read its ID,
        /// power range and enemy level, so they need a panel to have been opened first.
        /// </summary>
        [HideInInspector]
        public StageResourceData CurrentStageData;
        /// <summary>
        /// Created in Start and only cleared in OpenFight, so OpenFight needs Start to have run
        /// first.
        /// </summary>
        List<CardData> PlayerCardsItem;
        /// <summary>
        /// Never created here. Depending on the branch in OpenFight, it is assigned either the
        /// stage's Cards list or the list read back from save data.
        /// </summary>
        List<CardData> EnemyCardsItem;

        /// <summary>
        /// Handlers are subscribed only while the object is enabled. Ad endings and name results
        /// that arrive while it is disabled are not handled, and OnDisable removes the same
        /// handlers so re-enabling doesn't add duplicates.
        /// </summary>
        void OnEnable()
        {
            Ads.onAdEnds += OnChangeOpponentAdsComplete;
            PVP.onGetRandomNameComplete += OnGetRandomNameComplete;
        }

        void OnDisable()
        {
            Ads.onAdEnds -= OnChangeOpponentAdsComplete;
            PVP.onGetRandomNameComplete -= OnGetRandomNameComplete;
        }

        void Start()
        {
            // Regular stages go back to the chapter panel at once. The PVP cancel reports to PVP
            // first and opens the PVP home only in that call's callback.
            CancelButton.onClick.AddListener(() => { Sound.PlayCancelSound(); QuickClosePanel(); });
            PVPCancelButton.onClick.AddListener(() => { Sound.PlayCancelSound(); PVPCancelPanel(); });
            FightButton.onClick.AddListener(StartFight);
            ChangeOpponentWithGemsButton.onClick.AddListener(ChangeOpponentWithGems);
            ChangeOpponentWithVideoAdsButton.onClick.AddListener(ChangeOpponentWithVideoAds);

            PlayerCardsItem = new List<CardData>();
        }

        /// <summary>
        /// Used both for a first opening and for refreshing after an opponent change. Each call
        /// plays the click sound, triggers Open and sets the window position to Fight, which
        /// OpenFight overrides to FightPVP for PVP stages.
        /// </summary>
        public void OpenPanel(StageResourceData _stageData)
        {

            Sound.PlayClickSound();
            Background.gameObject.SetActive(true);
            Anim.SetTrigger("Open");
            UI.CloseAllTab();
            State.UIWindowPosition = UIWindowPosition.Fight;
            OpenFight(_stageData);
        }

        /// <summary>
        /// The callback given to OnStart hides the chapter canvas and calls StartFight, so the
        /// battle load is started from this close sequence. The OnComplete callback swaps the UI
        /// camera for the pan camera.
        /// </summary>
        public void ClosePanel()
        {
            UI.ClosePanel(Background, Container)
                .OnStart(() => { UI.ChapterCanvas.SetActive(false); StartFight(); })
                .OnMiddle(() => { })
                .OnComplete(() => { UICamera.gameObject.SetActive(false); CameraPan.gameObject.SetActive(true); })
                .Start();
        }

        /// <summary>
        /// Closes without the close sequence: it hides the background and reopens the chapter
        /// panel. The regular cancel button uses it.
        /// </summary>
        public void QuickClosePanel()
        {
            Background.gameObject.SetActive(false);
            UI.CloseAllTab();
            UI.Chapter.OpenPanel();
        }

        public void PVPCancelPanel()
        {
            Background.gameObject.SetActive(false);
            PVP.ReportUserCancelPVP(() => { UI.PVPUI.OpenHomePanel(); });
        }

        /// <summary>
        /// Order matters here. The party list and player power come first, because generated enemy
        /// decks take PlayerCardsItem as input. Then the enemy deck is resolved and the labels are
        /// set, and only then are the slots hidden and refilled.
        /// </summary>
        public void OpenFight(StageResourceData _stageData)
        {
            // Both cancel buttons start hidden and transparent. Exactly one is faded in later,
            // chosen by whether the stage ID equals PVP.
            CancelButton.gameObject.SetActive(false);
            PVPCancelButton.gameObject.SetActive(false);
            CancelButtonCanvas.alpha = 0;
            PVPCancelButtonCanvas.alpha = 0;
            ChangeOpponentCanvas.gameObject.SetActive(false);

            PlayerNameText.text = Data.SaveData.PVPData.UserName;
            PlayerLevelText.text = "LVL" + Data.SaveData.PlayerLevel.Display;
            CurrentStageData = _stageData;
            PlayerCardsItem.Clear();
            for (int i = 0; i < Data.SaveData.Party.Count; i++)
            {
                // Empty party entries are skipped, so the party may have gaps while
                // PlayerCardsItem stays packed. For example, a party of A, empty, B gives two
                // cards that fill PlayerCards[0] and [1].
                if (Data.SaveData.Party[i] != string.Empty)
                {
                    CardData _data = Data.SaveData.GetCard(Data.SaveData.Party[i]);
                    PlayerCardsItem.Add(_data);
                }
            }

            // Every rank other than Basic and Alpha counts as epic; a card with no resource adds 0.
            int _currentPowerSum = 0;
            // Each card's power is the rank base times its level. For example, a Basic card at
            // level 4 gives 60*4 = 240 and an Alpha card at level 2 gives 1200*2 = 2400, so that
            // party totals 2640.
            for (int i = 0; i < PlayerCardsItem.Count; i++)
            {
                int _power = 0;
                if (PlayerCardsItem[i].CardType == CardType.Character)
                {
                    BasicBehaviour _basic = Resources.GetCharacterResource(PlayerCardsItem[i].CardID);
                    if (_basic != null)
                    {
                        if (_basic.GetStats().Rank == CharacterRank.Basic)
                        {
                            _power += Normal_Rank_Power;
                        }
                        else if (_basic.GetStats().Rank == CharacterRank.Alpha)
                        {
                            _power += Rare_Rank_Power;
                        }
                        else
                        {
                            _power += Epic_Rank_Power;
                        }

                        // Level counts as DisplayLong cast to int, so a card at level 0 adds 0
                        // whatever its rank.
                        _power *= (int)PlayerCardsItem[i].CardLevel.DisplayLong;
                    }
                }
                else
                {
                    // Spells are ranked on the same CharacterRank scale with the same bases. An
                    // Alpha spell and an Alpha character at the same level add equal power.
                    SpellBehavior _basic = Resources.GetSpellResource(PlayerCardsItem[i].CardID);
                    if (_basic != null)
                    {
                        if (_basic.GetStats().Rank == CharacterRank.Basic)
                        {
                            _power += Normal_Rank_Power;
                        }
                        else if (_basic.GetStats().Rank == CharacterRank.Alpha)
                        {
                            _power += Rare_Rank_Power;
                        }
                        else
                        {
                            _power += Epic_Rank_Power;
                        }

                        _power *= (int)PlayerCardsItem[i].CardLevel.DisplayLong;
                    }
                }

                _currentPowerSum += _power;
            }
            CurrentPlayerPower = _currentPowerSum;
            PlayerPowerText.text = "Power : " + _currentPowerSum;

            // A stage ID of exactly PVP uses the stage's own Cards as the enemy deck and stores
            // nothing in save data. It also shows the PVP cancel button instead of the regular
            // one.
            if (_stageData.ID == "PVP")
            {
                EnemyCardsItem = _stageData.Cards;
                PVPCancelButton.gameObject.SetActive(true);
                PVPCancelButtonCanvas.DOFade(1, 0.5f);
                State.UIWindowPosition = UIWindowPosition.FightPVP;
            }
            else
            {
                CancelButton.gameObject.SetActive(true);
                CancelButtonCanvas.DOFade(1, 0.5f);

                // Regular stages keep their enemy in save data. The first visit stores a deck and
                // later visits reuse it, so the opponent stays the same across openings until
                // ReplaceStageEnemy changes it.
                if (!Data.SaveData.HasStageEnemy(_stageData.ID))
                {
                    // Chapters 1 to 3 store the deck authored on the stage. Other chapters
                    // generate one from the stage's MinPower to MaxPower range, with the current
                    // party passed in.
                    if (Data.SaveData.CurrentChapter == "Chapter 1"
                        || Data.SaveData.CurrentChapter == "Chapter 2"
                        || Data.SaveData.CurrentChapter == "Chapter 3")
                    {
                        Data.SaveData.AddStageEnemy(_stageData.ID, _stageData.EnemyName, _stageData.Cards);
                    }
                    else
                    {
                        List<CardData> _stageEnemyCards = Resources.GetCharacterWithPower(_stageData.MinPower, _stageData.MaxPower, PlayerCardsItem);
                        Data.SaveData.AddStageEnemy(_stageData.ID, _stageData.EnemyName, _stageEnemyCards);
                    }

                    // A stored enemy with an empty or null name falls back to the stage's
                    // EnemyName.
                    if (Data.SaveData.GetEnemyName(_stageData.ID) == string.Empty || Data.SaveData.GetEnemyName(_stageData.ID) == null)
                    {
                        Data.SaveData.ReplaceEnemyName(_stageData.ID, _stageData.EnemyName);
                    }
                }
                else
                {
                    // The same name fallback runs for enemies stored on an earlier visit, so a
                    // nameless saved entry is filled on the next opening.
                    if (Data.SaveData.GetEnemyName(_stageData.ID) == string.Empty || Data.SaveData.GetEnemyName(_stageData.ID) == null)
                    {
                        Data.SaveData.ReplaceEnemyName(_stageData.ID, _stageData.EnemyName);
                    }
                }

                // Both branches end by reading the deck back from save data. EnemyCardsItem
                // therefore reflects what was stored, not the list that was passed in.
                EnemyCardsItem = Data.SaveData.GetStageEnemiesData(_stageData.ID);
            }

            // Regular stages show the enemy name plate and the computed enemy power. Unlimited
            // stages show a reward banner instead and replace whatever enemy deck the branches
            // above assigned.
            if (!UnlimitedStage)
            {
                UnlimitedEnemyNamePlate.SetActive(false);
                UnlimitedRewardCanvas.alpha = 0;
                UnlimitedRewardCanvas.gameObject.SetActive(false);
                RegularEnemyNamePlate.SetActive(true);

                if (_stageData.ID == "PVP")
                {
                    EnemyNameText.text = _stageData.EnemyName;
                }
                else
                {
                    // The change-opponent buttons appear only outside chapters 1 to 3, the same
                    // chapters whose decks are generated. They fade in after a one second delay.
                    if (Data.SaveData.CurrentChapter != "Chapter 1"
                        && Data.SaveData.CurrentChapter != "Chapter 2"
                        && Data.SaveData.CurrentChapter != "Chapter 3")
                    {
                        ChangeOpponentCanvas.alpha = 0;
                        ChangeOpponentCanvas.gameObject.SetActive(true);
                        ChangeOpponentCanvas.DOFade(1, 0.5f).SetDelay(1);
                    }
                    EnemyNameText.text = Data.SaveData.GetEnemyName(_stageData.ID);
                }

                EnemyLevelText.text = "LVL" + _stageData.EnemyLevel;
                int _currentEnemyPowerSum = 0;
                // Uses the same rank-times-level rule as the player's total. The enemy sum is only
                // displayed, never stored in a field.
                for (int i = 0; i < EnemyCardsItem.Count; i++)
                {
                    int _power = 0;
                    if (EnemyCardsItem[i].CardType == CardType.Character)
                    {
                        BasicBehaviour _basic = Resources.GetCharacterResource(EnemyCardsItem[i].CardID);
                        if (_basic != null)
                        {
                            if (_basic.GetStats().Rank == CharacterRank.Basic)
                            {
                                _power += Normal_Rank_Power;
                            }
                            else if (_basic.GetStats().Rank == CharacterRank.Alpha)
                            {
                                _power += Rare_Rank_Power;
                            }
                            else
                            {
                                _power += Epic_Rank_Power;
                            }

                            _power *= (int)EnemyCardsItem[i].CardLevel.DisplayLong;
                        }
                    }
                    else
                    {
                        SpellBehavior _basic = Resources.GetSpellResource(EnemyCardsItem[i].CardID);
                        if (_basic != null)
                        {
                            if (_basic.GetStats().Rank == CharacterRank.Basic)
                            {
                                _power += Normal_Rank_Power;
                            }
                            else if (_basic.GetStats().Rank == CharacterRank.Alpha)
                            {
                                _power += Rare_Rank_Power;
                            }
                            else
                            {
                                _power += Epic_Rank_Power;
                            }

                            _power *= (int)EnemyCardsItem[i].CardLevel.DisplayLong;
                        }
                    }

                    _currentEnemyPowerSum += _power;
                }
                EnemyPowerText.text = "Power : " + _currentEnemyPowerSum;
            }
            else
            {
                // Unlimited stages use the stage's own card list in every case and hide the
                // change-opponent option, even outside chapters 1 to 3.
                EnemyCardsItem = _stageData.Cards;

                ChangeOpponentCanvas.alpha = 0;
                ChangeOpponentCanvas.gameObject.SetActive(false);

                RegularEnemyNamePlate.SetActive(false);
                UnlimitedEnemyNamePlate.SetActive(true);
                // The banner text is the stage's FirstTimeCoins value followed by a fixed suffix.
                UnlimitedRewardText.text = _stageData.FirstTimeCoins.ToString() + " Setiap Selesai Wave";
                UnlimitedRewardCanvas.alpha = 0;
                UnlimitedRewardCanvas.gameObject.SetActive(true);
                UnlimitedRewardCanvas.DOFade(1, 0.5f).SetDelay(1);
            }

            // Every slot is hidden first. EnemyCards is indexed by PlayerCards' count, so
            // EnemyCards needs at least as many slots as PlayerCards.
            for (int i = 0; i < PlayerCards.Count; i++)
            {
                PlayerCards[i].gameObject.SetActive(false);
                EnemyCards[i].gameObject.SetActive(false);
            }

            // Only as many slots as there are cards are then shown and filled, so a two-card party
            // leaves the remaining player slots hidden. Each card list needs no more entries than
            // its slot list.
            InitializePlayerCard();

            for (int i = 0; i < EnemyCardsItem.Count; i++)
            {
                EnemyCards[i].gameObject.SetActive(true);
                EnemyCards[i].Initialize(EnemyCardsItem[i]);
            }
        }

        /// <summary>
        /// Shows and fills player slots in party order from the current PlayerCardsItem without
        /// touching the enemy row.
        /// </summary>
        public void InitializePlayerCard()
        {
            for (int i = 0; i < PlayerCardsItem.Count; i++)
            {
                PlayerCards[i].gameObject.SetActive(true);
                PlayerCards[i].Initialize(PlayerCardsItem[i]);
            }
        }

        /// <summary>
        /// Fills every bridge field before LoadBattle. Player health comes from the player's
        /// current level and enemy health from the stage's EnemyLevel.
        /// </summary>
        public void StartFight()
        {
            Loading.BattleBridgeData.BattleStageData = CurrentStageData;
            Loading.BattleBridgeData.PlayerCards = PlayerCardsItem;
            Loading.BattleBridgeData.PlayerHealth = Resources.PlayerResource.GetCurrentPlayerLevelHealth();
            Loading.BattleBridgeData.EnemyCards = EnemyCardsItem;
            Loading.BattleBridgeData.EnemyHealth = Resources.PlayerResource.GetCurrentenemyLevelHealth(CurrentStageData.EnemyLevel);
            Loading.BattleBridgeData.BattleEnvirontment = CurrentStageData.Environtment;
            Loading.BattleBridgeData.UnlimitedStage = UnlimitedStage;

            Loading.LoadBattle();
        }

        /// <summary>
        /// Starts the battle inside the current scene instead of loading it. It hides the chapter,
        /// panel, top and bottom UI, swaps cameras, points the tutorial canvas at the main camera
        /// and gives each side 100 health.
        /// </summary>
        public void StartFightObsolete()
        {
            Battle.CurrentStageData = CurrentStageData;
            UI.ChapterCanvas.SetActive(false);
            Background.gameObject.SetActive(false);
            UICamera.gameObject.SetActive(false);
            CameraPan.gameObject.SetActive(true);
            UI.TopPanel.SetActive(false);
            UI.BottonPanel.SetActive(false);

            Tutorial.TutorialCanvas.worldCamera = Camera.main;

            Battle.InitializeBattle(PlayerCardsItem, 100, EnemyCardsItem, 100, CurrentStageData.Environtment, UnlimitedStage);
        }

        /// <summary>
        /// The 10 gems are deducted before the replacement deck is generated and saved. ShowLoading
        /// runs before that work, and every later path ends in a HideLoading call.
        /// </summary>
        public void ChangeOpponentWithGems()
        {
            if (Inventory.HaveEnoughGems(10))
            {
                Inventory.ReduceGems(10);
                UI.ShowLoading();

                List<CardData> _stageEnemyCards = Resources.GetCharacterWithPower(CurrentStageData.MinPower, CurrentStageData.MaxPower, PlayerCardsItem);
                // ReplaceStageEnemy reports through this callback. Success chains into
                // PVP.GetRandomName, whose result arrives in OnGetRandomNameComplete. Failure
                // finishes here by showing a message, saving, reopening the panel and calling
                // HideLoading.
                Data.SaveData.ReplaceStageEnemy(CurrentStageData.ID, _stageEnemyCards, delegate (bool complete)
                {
                    if (complete)
                    {
                        PVP.GetRandomName();
                    }
                    else
                    {
                        Notif.ShowNotification(Language.GetLocalizedText("failchangeenemy"), 1);
                        Data.SaveGameData(true);
                        OpenPanel(CurrentStageData);
                        UI.HideLoading();
                    }
                });
            }
            else
            {
                // Without enough gems, the only results are a cancel sound and a message. Nothing
                // is deducted and the deck is unchanged.
                Sound.PlayCancelSound();
                Notif.ShowNotification(Language.GetLocalizedText("gemnotenough"), 1);
            }
        }

        /// <summary>
        /// Only requests the ad. The deck change happens in OnChangeOpponentAdsComplete when
        /// Ads.onAdEnds fires with the ChangeOpponent ID.
        /// </summary>
        public void ChangeOpponentWithVideoAds()
        {
            Ads.AdsChangeOpponent();
        }

        /// <summary>
        /// Receives every ad ending while this object is enabled, so it acts only on the
        /// ChangeOpponent ID. The rest mirrors the gem path with no cost.
        /// </summary>
        public void OnChangeOpponentAdsComplete(string _id)
        {
            if (_id == "ChangeOpponent")
            {
                UI.ShowLoading();

                List<CardData> _stageEnemyCards = Resources.GetCharacterWithPower(CurrentStageData.MinPower, CurrentStageData.MaxPower, PlayerCardsItem);
                Data.SaveData.ReplaceStageEnemy(CurrentStageData.ID, _stageEnemyCards, delegate (bool complete) 
                {
                    if (complete)
                    {
                        PVP.GetRandomName();
                    }
                    else
                    {
                        Notif.ShowNotification(Language.GetLocalizedText("failchangeenemy"), 1);
                        Data.SaveGameData(true);
                        OpenPanel(CurrentStageData);
                        UI.HideLoading();
                    }
                });
            }
        }

        /// <summary>
        /// Shared finish for both opponent-change paths, and it runs for any name result raised
        /// while this object is enabled. A failed lookup keeps the old name, but every call saves
        /// and reopens the panel for CurrentStageData.
        /// </summary>
        public void OnGetRandomNameComplete(bool _success, string _name)
        {
            if (_success)
            {
                Data.SaveData.ReplaceEnemyName(CurrentStageData.ID, _name);
            }

            Data.SaveGameData(true);
            OpenPanel(CurrentStageData);
            UI.HideLoading();
        }
    }
}
