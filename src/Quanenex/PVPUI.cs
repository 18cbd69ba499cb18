/*
 * Drives the PVP screen: the league ranking list, the next win-count reward, a row of chest slots
 * with three claimable chests and their cooldown timers, and the button that starts a fight.
 * Opening runs a chain of PVP events: UpdateUserData, then UpdateUserInventory, then GetUserWin.
 * Each handler starts the next step on success, and any failure only hides the loading overlay.
 * The chest slots share a save-data step value, chestOpen, which lets the coin, gem and card
 * chests be claimed only in that order. Each free chest's cooldown is a float field that a refresh
 * method sets, a coroutine counts down and a gem-skip method zeroes. League rows are pooled
 * objects reused across renders, and the player's own row is kept so it can be scrolled to and
 * flashed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Quanenex
{
    /// <summary>
    /// Four buttons are wired in Start; the chest and skip handlers are public methods that this
    /// class does not hook up itself.
    /// </summary>
    public class PVPUI : BaseClass
    {
        public PVPDetailPlayerUI PlayerDetail;
        public PVPBattleEndUI PVPBattleEnd;
        public PVPRewardUI PVPGetRewardUI;

        [Header("Panels")]
        public Image Background;
        public CanvasGroup Container;

        [Header("Values")]
        public ScrollRect LeagueScroll; // Scroll Rect buat Scrolling
        /// <summary>
        /// Moved by CenterScroll, which tweens its anchored position so that the player's row lands
        /// at the target point.
        /// </summary>
        public RectTransform LeagueScrollRect;
        public Image PlayerLeagueIcon;
        public Text PlayreRankText;
        public Text PlayerWinText;
        public Button PlayerSearchButton;
        /// <summary>
        /// Added to LeagueScrollRect's world position to pick the point that CenterScroll brings
        /// the player's row to.
        /// </summary>
        public Vector2 LeagueScrollOffset;
        public PVPLeagueItem ItemPrefab;
        public Button CloseButton;
        public Button FightButton;
        public List<PVPLeague> Leagues;
        /// <summary>
        /// Height of one league row; a league's content height is this value times the number of
        /// rows shown.
        /// </summary>
        public float LeagueContentHeight;
        public GameObject RequirementParent;
        public Text PVPRewardCharacterFrameAmount;
        public Text PVPRewardWinRequirement;
        public Image PVPRewardCharacterImage;
        public Button PVPGetRewardButton;

        /// <summary>
        /// Chest slot objects. Indexes 2, 5 and 8 are the coin, gem and card chests and are read
        /// through their Button component, so the cooldown refreshes need at least nine entries.
        /// </summary>
        public GameObject[] PVPChest;

        [Header("PVP Chest Detail")]
        public float FreePVPCoinChestTimer;

        [HideInInspector]
        public float FreePVPChestCoinRemainingCooldown;

        public Text pvpChestCoinCooldownText;

        [Header("PVP Chest Value")]
        public int hargaGemSkipCoin = 10;

        public Button skipCoin;

        public float FreePVPGemChestTimer;

        [HideInInspector]
        public float FreePVPChestGemRemainingCooldown;

        public Text pvpChestGemCooldownText;

        public int hargaGemSkipGem = 15;

        public Button skipGem;

        public float FreePVPCardChestTimer;

        [HideInInspector]
        public float FreePVPChestCardRemainingCooldown;

        public Text pvpChestCardCooldownText;

        public int hargaGemSkipCard = 20;

        public Button skipCard;

        [HideInInspector]
        public int PlayerLeagueIndex;
        /// <summary>
        /// The player's own row in the league list. It is null until a render shows that row, and
        /// CenterToPlayerRank does nothing while it is null.
        /// </summary>
        private RectTransform PlayerLeagueItemRect;
        private Image PlayerLeagueItemImage;
        /// <summary>
        /// Set by CheckPVPReward together with its card type, and handed to PVPGetRewardUI by
        /// GetPVPReward.
        /// </summary>
        private RewardItem CurrentPVPReward;
        private CardType CurrentPVPRewardCardType;


        public GameObject HomePanel;

        public Text PVPLeagueTitle;

        /// <summary>
        /// Chooses how OnGetUserWinComplete ends. True, set by OpenPanel, plays the panel-open
        /// animation before loading the league list. False, set by OpenHomePanel, loads the list at
        /// once.
        /// </summary>
        private bool openRank = false;

        /// <summary>
        /// Candidate gem amounts for the gem chest. One entry is picked at random, so this is a
        /// list of values rather than a minimum and a maximum.
        /// </summary>
        public int[] gemPrizeRange;

        /// <summary>
        /// Candidate coin amounts for the coin chest; one entry is picked at random.
        /// </summary>
        public int[] coinPrizeRange;

        /// <summary>
        /// Handle of the running coin countdown. refreshPVPChest stops every coroutine on this
        /// component before starting new ones.
        /// </summary>
        private IEnumerator FreePVPChestCoinCooldownFunction;

        private IEnumerator FreePVPChestGemCooldownFunction;

        private IEnumerator FreePVPChestCardCooldownFunction;

        /// <summary>
        /// Handlers are attached here and removed in OnDisable, so the loading chain only moves
        /// forward while this component is enabled.
        /// </summary>
        void OnEnable()
        {
            PVP.OnUpdateUserDataComplete += OnUpdateUserDataComplete;
            PVP.OnUpdateUserInventoryComplete += OnUpdateUserInventoryComplete;
            PVP.OnGetUserWinComplete += OnGetUserWinComplete;
        }

        void OnDisable()
        {
            PVP.OnUpdateUserDataComplete -= OnUpdateUserDataComplete;
            PVP.OnUpdateUserInventoryComplete -= OnUpdateUserInventoryComplete;
            PVP.OnGetUserWinComplete -= OnGetUserWinComplete;
        }

        void Start()
        {
            CloseButton.onClick.AddListener(ClosePanel);
            FightButton.onClick.AddListener(FightRandomPlayer);
            PVPGetRewardButton.onClick.AddListener(GetPVPReward);
            PlayerSearchButton.onClick.AddListener(CenterToPlayerRank);
        }

        /// <summary>
        /// Opens the home panel without the ranking animation. It needs the stage "Chapter 1 - 5"
        /// in save data and a reachable network; otherwise it only shows a notice.
        /// </summary>
        public void OpenHomePanel()
        {
            if (!Data.SaveData.HasStage("Chapter 1 - 5"))
            {
                Notif.ShowNotification(Language.GetLocalizedText("completes5c1"), 1.0f);
                return;
            }
            Sound.PlayClickSound();
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                // When the console ID is null or empty, Google login is started, but the rest of
                // the opening still runs in this same call.
                if (PVP.UserConsoleID == string.Empty || PVP.UserConsoleID.Equals(string.Empty) ||
                    string.IsNullOrEmpty(PVP.UserConsoleID))
                {
                    GameService.LoginGoogle();
                }

                State.UIWindowPosition = UIWindowPosition.PVP;
                openRank = false;
                RefreshLeagueHead();
                // Starts the event chain that ends in OnGetUserWinComplete; with openRank false,
                // the league list loads there without an animation.
                PVP.UpdateUserData();
                HomePanel.SetActive(true);
                refreshPVPChest();
            }
            else
            {
                Notif.ShowNotification(Language.GetLocalizedText("notconnected"), 1.0f);
            }
        }

        /// <summary>
        /// Opens the ranking panel. It shows the loading overlay and starts the same event chain as
        /// OpenHomePanel, but sets openRank true so the panel animates open once the player's wins
        /// are fetched.
        /// </summary>
        public void OpenPanel()
        {
            if (!Data.SaveData.HasStage("Chapter 1 - 5"))
            {
                Notif.ShowNotification(Language.GetLocalizedText("completes5c1"), 1.0f);
                return;
            }
            Sound.PlayClickSound();
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                openRank = true;
                RefreshLeagueHead();
                UI.ShowLoading();
                PVP.UpdateUserData();
                refreshPVPChest();
            }
            else
            {
                Notif.ShowNotification(Language.GetLocalizedText("notconnected"), 1.0f);
            }
        }

        /// <summary>
        /// First link of the chain: on success it fetches the inventory; on failure it only hides
        /// the loading overlay, and the chain stops.
        /// </summary>
        private void OnUpdateUserDataComplete(bool complete)
        {
            if (complete)
                PVP.UpdateUserInventory();
            else
                UI.HideLoading();
        }

        /// <summary>
        /// Second link: on success it asks for the player's win count; on failure it hides the
        /// overlay and stops.
        /// </summary>
        private void OnUpdateUserInventoryComplete(bool complete)
        {
            if (complete)
                PVP.GetUserWin();
            else
                UI.HideLoading();
        }

        /// <summary>
        /// Last link: it refreshes the reward view from the fetched wins, then requests the league
        /// list matching the player's win count, after the open animation when openRank is true.
        /// </summary>
        private void OnGetUserWinComplete(bool complete)
        {
            if (complete)
            {
                UI.HideLoading();
                CheckPVPReward();

                if (openRank)
                {
                    UI.OpenPanel(Background, Container, 1.0f)
                        .OnStart(() => { State.UIWindowPosition = UIWindowPosition.PVP; })
                        .OnMiddle(() => { })
                        .OnComplete(() =>
                        {
                            PVP.GetLeagueListByPlayerWin(() => { });
                        })
                        .Start();
                }
                else
                {
                    PVP.GetLeagueListByPlayerWin(() => { });
                }
            }
            else
                UI.HideLoading();
        }

        /// <summary>
        /// Animates the panel closed and sets the window position back to GamePlay as soon as the
        /// close starts.
        /// </summary>
        public void ClosePanel()
        {
            UI.ClosePanel(Background, Container)
                .OnStart(() =>
                {
                    Sound.PlayCancelSound();
                    State.UIWindowPosition = UIWindowPosition.GamePlay;
                })
                .OnMiddle(() => { })
                .OnComplete(() => { })
                .Start();
        }

        /// <summary>
        /// Shows the next win reward. The reward ID is tried as a character first and then as a
        /// spell, and the match sets the card type that GetPVPReward later passes on.
        /// </summary>
        public void CheckPVPReward()
        {
            CurrentPVPReward = Resources.PVPRewardResource.GetCurrentReward();
            if (CurrentPVPReward != null)
            {
                PVPRewardCharacterFrameAmount.gameObject.SetActive(true);

                BasicBehaviour behavior = Resources.GetCharacterResource(CurrentPVPReward.rewardID);
                if (behavior != null)
                {
                    CurrentPVPRewardCardType = CardType.Character;
                    PVPRewardCharacterImage.sprite = behavior.GetStats().GetIcon(1);
                    PVPRewardCharacterFrameAmount.text = "X" + CurrentPVPReward.jumlah.ToString();
                    PVPRewardWinRequirement.text = CurrentPVPReward.requirement.ToString();
                }
                else
                {
                    SpellBehavior spellBehavior = Resources.GetSpellResource(CurrentPVPReward.rewardID);
                    if (spellBehavior != null)
                    {
                        CurrentPVPRewardCardType = CardType.Spell;
                        PVPRewardCharacterImage.sprite = spellBehavior.GetStats().Icon;
                        PVPRewardCharacterFrameAmount.text = "X" + CurrentPVPReward.jumlah.ToString();
                        PVPRewardWinRequirement.text = CurrentPVPReward.requirement.ToString();
                    }
                }

                // Chooses between the claim button and the requirement label. With a requirement
                // of 20, a player with 20 wins sees the button and one with 19 sees the
                // requirement.
                if (Data.SaveData.PVPData.UserWin >= CurrentPVPReward.requirement)
                {
                    RequirementParent.gameObject.SetActive(false);
                    PVPGetRewardButton.gameObject.SetActive(true);
                }
                else
                {
                    PVPGetRewardButton.gameObject.SetActive(false);
                    RequirementParent.gameObject.SetActive(true);
                }
            }
            else
            {
                // No pending reward: the empty sprite is shown and the count, the requirement and
                // the claim button are hidden.
                PVPRewardCharacterImage.sprite = State.EmptyPVPReward;
                RequirementParent.gameObject.SetActive(false);
                PVPGetRewardButton.gameObject.SetActive(false);
                PVPRewardCharacterFrameAmount.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Hides the panel at once, with no tween, no sound and no change of window position.
        /// </summary>
        public void QuickClosePanel()
        {
            Container.alpha = 0.0f;
            Background.gameObject.SetActive(false);
        }

        /// <summary>
        /// Rebuilds the chest row. It hides the coin slot (2) when chestOpen is 1, and both the
        /// coin and gem slots (2 and 5) when chestOpen is 2, since those chests are already
        /// claimed. For example, a counter of 7 with chestOpen 1 shows slots 0 to 6 except slot 2.
        /// </summary>
        public void refreshPVPChest()
        {
            if (PVPChest.Length <= 0)
                return;

            for (int i = 0; i < PVPChest.Length; i++)
            {
                PVPChest[i].SetActive(false);
            }

            // Slots up to PVP.PVPChestCounter are shown.
            for (int i = 0; i < PVP.PVPChestCounter; i++)
            {
                PVPChest[i].SetActive(true);
            }

            if (Data.SaveData.chestOpen == 1)
            {
                PVPChest[2].SetActive(false);
            }
            
            if (Data.SaveData.chestOpen == 2)
            {
                PVPChest[2].SetActive(false);
                PVPChest[5].SetActive(false);
            }

            // Every coroutine on this component is stopped before the three refreshes. Each
            // countdown lowers a shared field every frame, so a second running copy would run it
            // down twice as fast.
            StopAllCoroutines();

            RefreshFreeChestBonusCoin();
            RefreshFreeChestBonusGem();
            RefreshFreeChestBonusCard();
        }

        /// <summary>
        /// Example: with a 3600-second timer and a last-active time 1000 seconds ago, 2600 seconds
        /// remain. Slot 2's button is disabled and the countdown starts at 00:43:20. At 3600 or
        /// more seconds elapsed, the button is enabled right away.
        /// </summary>
        public void RefreshFreeChestBonusCoin()
        {
            TimeSpan timespan = DateTime.Now - Data.SaveData.pvpChestCoinLastActive;

            FreePVPChestCoinRemainingCooldown = FreePVPCoinChestTimer - (float)timespan.TotalSeconds;

            if (FreePVPChestCoinRemainingCooldown <= 0)
            {
                PVPChest[2].GetComponent<Button>().interactable = true;
                pvpChestCoinCooldownText.text = string.Empty;
                skipCoin.gameObject.SetActive(false);
            }
            else
            {
                PVPChest[2].GetComponent<Button>().interactable = false;
                FreePVPChestCoinCooldownFunction = StartFreePVPChestCoinCooldown();
                StartCoroutine(FreePVPChestCoinCooldownFunction);
            }
        }

        /// <summary>
        /// Shows the skip button with its gem price, then each frame formats the remaining time as
        /// hours:minutes:seconds and subtracts the frame time. When the time reaches zero, by
        /// running out or by a skip, it hides the skip button, clears the text and re-enables the
        /// chest.
        /// </summary>
        IEnumerator StartFreePVPChestCoinCooldown()
        {
            skipCoin.GetComponentInChildren<Text>().text = hargaGemSkipCoin.ToString();
            skipCoin.gameObject.SetActive(true);
            while (FreePVPChestCoinRemainingCooldown > 0)
            {
                TimeSpan timeSpan = TimeSpan.FromSeconds(FreePVPChestCoinRemainingCooldown);
                pvpChestCoinCooldownText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes,
                    timeSpan.Seconds);

                FreePVPChestCoinRemainingCooldown -= Time.deltaTime;
                yield return null;
            }

            skipCoin.gameObject.SetActive(false);
            pvpChestCoinCooldownText.text = string.Empty;
            FreePVPChestCoinRemainingCooldown = 0;
            PVPChest[2].GetComponent<Button>().interactable = true;
        }

        /// <summary>
        /// Same steps as the coin refresh, for the gem chest in slot 5 with its own timer and saved
        /// time.
        /// </summary>
        public void RefreshFreeChestBonusGem()
        {
            TimeSpan timespan = DateTime.Now - Data.SaveData.pvpChestGemsLastActive;

            FreePVPChestGemRemainingCooldown = FreePVPGemChestTimer - (float)timespan.TotalSeconds;

            if (FreePVPChestGemRemainingCooldown <= 0)
            {
                PVPChest[5].GetComponent<Button>().interactable = true;
                pvpChestGemCooldownText.text = string.Empty;
                skipGem.gameObject.SetActive(false);
            }
            else
            {
                PVPChest[5].GetComponent<Button>().interactable = false;
                FreePVPChestGemCooldownFunction = StartFreePVPChestGemCooldown();
                StartCoroutine(FreePVPChestGemCooldownFunction);
            }
        }

        /// <summary>
        /// Countdown for the gem chest, following the same steps as the coin countdown.
        /// </summary>
        IEnumerator StartFreePVPChestGemCooldown()
        {
            skipGem.GetComponentInChildren<Text>().text = hargaGemSkipGem.ToString();
            skipGem.gameObject.SetActive(true);
            while (FreePVPChestGemRemainingCooldown > 0)
            {
                TimeSpan timeSpan = TimeSpan.FromSeconds(FreePVPChestGemRemainingCooldown);
                pvpChestGemCooldownText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes,
                    timeSpan.Seconds);

                FreePVPChestGemRemainingCooldown -= Time.deltaTime;
                yield return null;
            }

            skipGem.gameObject.SetActive(false);
            pvpChestGemCooldownText.text = string.Empty;
            FreePVPChestGemRemainingCooldown = 0;
            PVPChest[5].GetComponent<Button>().interactable = true;
        }

        /// <summary>
        /// Same steps as the coin refresh, for the card chest in slot 8 with its own timer and
        /// saved time.
        /// </summary>
        public void RefreshFreeChestBonusCard()
        {
            TimeSpan timespan = DateTime.Now - Data.SaveData.pvpChestCardLastActive;

            FreePVPChestCardRemainingCooldown = FreePVPCardChestTimer - (float)timespan.TotalSeconds;

            if (FreePVPChestCardRemainingCooldown <= 0)
            {
                PVPChest[8].GetComponent<Button>().interactable = true;
                pvpChestCardCooldownText.text = string.Empty;
                skipCard.gameObject.SetActive(false);
            }
            else
            {
                PVPChest[8].GetComponent<Button>().interactable = false;
                FreePVPChestCardCooldownFunction = StartFreePVPChestCardCooldown();
                StartCoroutine(FreePVPChestCardCooldownFunction);
            }
        }

        /// <summary>
        /// Countdown for the card chest, following the same steps as the coin countdown.
        /// </summary>
        IEnumerator StartFreePVPChestCardCooldown()
        {
            skipCard.GetComponentInChildren<Text>().text = hargaGemSkipCard.ToString();
            skipCard.gameObject.SetActive(true);
            while (FreePVPChestCardRemainingCooldown > 0)
            {
                TimeSpan timeSpan = TimeSpan.FromSeconds(FreePVPChestCardRemainingCooldown);
                pvpChestCardCooldownText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes,
                    timeSpan.Seconds);

                FreePVPChestCardRemainingCooldown -= Time.deltaTime;
                yield return null;
            }

            skipCard.gameObject.SetActive(false);
            pvpChestCardCooldownText.text = string.Empty;
            FreePVPChestCardRemainingCooldown = 0;
            PVPChest[8].GetComponent<Button>().interactable = true;
        }

        /// <summary>
        /// Skips the coin cooldown for its gem price when the player has enough gems; with too few
        /// gems nothing happens.
        /// </summary>
        public void skipCoinPVPChest()
        {
            if (Inventory.HaveEnoughGems(hargaGemSkipCoin))
            {
                FreePVPChestCoinRemainingCooldown = 0;
                // Backdating the saved time by exactly the timer length makes the next refresh
                // compute zero remaining, so the skip still holds after a reload. Zeroing the
                // field ends a running countdown on its next frame.
                Data.SaveData.pvpChestCoinLastActive = DateTime.Now.AddSeconds(-FreePVPCoinChestTimer);
                Inventory.ReduceGems(hargaGemSkipCoin);
                Data.SaveGameData();
            }
        }

        /// <summary>
        /// Gem-chest version of the skip, at its own price and with its own saved time.
        /// </summary>
        public void skipGemsPVPChest()
        {
            if (Inventory.HaveEnoughGems(hargaGemSkipGem))
            {
                FreePVPChestGemRemainingCooldown = 0;
                Data.SaveData.pvpChestGemsLastActive = DateTime.Now.AddSeconds(-FreePVPGemChestTimer);
                Inventory.ReduceGems(hargaGemSkipGem);
                Data.SaveGameData();
            }
        }

        /// <summary>
        /// Card-chest version of the skip, at its own price and with its own saved time.
        /// </summary>
        public void skipCardPVPChest()
        {
            if (Inventory.HaveEnoughGems(hargaGemSkipCard))
            {
                FreePVPChestCardRemainingCooldown = 0;
                Data.SaveData.pvpChestCardLastActive = DateTime.Now.AddSeconds(-FreePVPCardChestTimer);
                Inventory.ReduceGems(hargaGemSkipCard);
                Data.SaveGameData();
            }
        }

        /// <summary>
        /// Claims the coin chest only when at least three chests are earned and none of the three
        /// is claimed yet (chestOpen 0). It pays one random entry of coinPrizeRange and moves
        /// chestOpen to 1.
        /// </summary>
        public void PVPChestCoin()
        {
            if (PVP.PVPChestCounter >= 3 && Data.SaveData.chestOpen == 0)
            {
                var rndCoins = coinPrizeRange[UnityEngine.Random.RandomRange(0, coinPrizeRange.Length)];

                Sound.PlayClickSound();
                Inventory.AddCoins(rndCoins);
                Data.SaveData.chestOpen = 1;
                PVPChest[2].SetActive(false);
                Data.SaveGameData();
                Notif.ShowNotification("+" + rndCoins + " Coins", 1.0f);
            }
        }

        /// <summary>
        /// Needs at least six chests earned and the coin chest already claimed (chestOpen 1); it
        /// pays one random entry of gemPrizeRange and moves chestOpen to 2.
        /// </summary>
        public void PVPChestGem()
        {
            if (PVP.PVPChestCounter >= 6 && Data.SaveData.chestOpen == 1)
            {
                var rndGems = gemPrizeRange[UnityEngine.Random.RandomRange(0, gemPrizeRange.Length)];

                Sound.PlayClickSound();
                Inventory.AddGems(rndGems);
                Data.SaveData.chestOpen = 2;
                PVPChest[5].SetActive(false);
                Data.SaveGameData();
                Notif.ShowNotification("+" + rndGems + " Gems", 1.0f);
            }
        }

        /// <summary>
        /// Last step of the sequence. At nine earned, with the coin and gem chests claimed, it sets
        /// chestOpen back to 0, resets the PVP chest counter and grants the free chest reward. It
        /// then rebuilds the row so the cycle starts over.
        /// </summary>
        public void PVPChestCard()
        {
            if (PVP.PVPChestCounter >= 9 && Data.SaveData.chestOpen == 2)
            {
                Data.SaveData.chestOpen = 0;
                PVP.resetPVPChestCounter();
                PVPChest[8].SetActive(false);
                UI.ChestReward.GetFreeChestAction();

                refreshPVPChest();
            }
        }

        #region League

        /// <summary>
        /// Rebinds each league header button to ToggleLeague with that league's own id, and writes
        /// its win range; MinWin 10 and MaxWin 19 give "10-19". RemoveAllListeners keeps repeated
        /// openings from stacking handlers.
        /// </summary>
        private void RefreshLeagueHead()
        {
            foreach (PVPLeague _league in Leagues)
            {
                _league.ShowLeagueContentBtn.onClick.RemoveAllListeners();
                _league.ShowLeagueContentBtn.onClick.AddListener(() => { ToggleLeague(_league.id); });
                // A league missing from PVP.LeagueData keeps its earlier win text.
                PVPLeagueData _leagueData = PVP.LeagueData.Find(t => t.id == _league.id);
                if (_leagueData != null)
                {
                    _league.LeagueWinCount.text = _leagueData.MinWin + "-" + _leagueData.MaxWin;
                }
            }
        }

        /// <summary>
        /// An opened league is collapsed: its rows are hidden and its content height is set to 0. A
        /// closed league is only requested from PVP here; Opened turns true only in
        /// RenderLeagueItem.
        /// </summary>
        public void ToggleLeague(string _id)
        {
            Sound.PlayClickSound();
            int index = Leagues.FindIndex(l => l.id == _id);

            if (Leagues[index].Opened)
            {
                Leagues[index].Opened = false;
                for (int i = 0; i < Leagues[index].LeagueContentItem.Count; i++)
                {
                    Leagues[index].LeagueContentItem[i].gameObject.SetActive(false);
                }

                Leagues[index].LeagueContent.sizeDelta = new Vector2(Leagues[index].LeagueContent.sizeDelta.x, 0);
            }
            else
            {
                PVP.GetLeagueList(Leagues[index].id);
            }
        }

        /// <summary>
        /// Renders one league's ranking. It hides the old rows and finds the player's 1-based rank
        /// by matching user ID. It shows at most the first ten entries, reusing hidden pooled rows
        /// before creating new ones, and adds one more row for the player when they rank below
        /// tenth. It can also centre the view on the player's row afterwards.
        /// </summary>
        public void RenderLeagueItem(string _leagueID, int _leagueIndex, List<LeagueItemData> _leagueData,
            bool _canCenter = false)
        {
            Debug.Log("User ID : " + PVP.PVPData.UserID);
            Debug.Log("League ID :" + _leagueID);
            PVPLeague _league = Leagues.Find(l => l.id == _leagueID);
            if (_league != null)
            {
                PVPLeagueTitle.text = _league.leagueName;
                Debug.Log("League Name = " + _league.leagueName);
            }

            PlayerLeagueIndex = _leagueIndex;

            for (int i = 0; i < _league.LeagueContentItem.Count; i++)
            {
                _league.LeagueContentItem[i].gameObject.SetActive(false);
            }

            _league.Opened = true;
            LeagueItemData _lastData = null;

            int _myRankinThis = 0;
            # region Apply HeaderData

            // This loop runs over every entry, not just the top ten, so the header text and
            // _lastData describe the player even when they rank far down.
            for (int i = 0; i < _leagueData.Count; i++)
            {
                if (_leagueData[i].UserID == PVP.PVPData.UserID)
                {
                    Debug.Log("Masuk Sini");
                    _myRankinThis = i + 1;
                    _lastData = _leagueData[i];
                    PlayreRankText.text = "Your Rank : " + (i + 1);
                    PlayerWinText.text = _leagueData[i].Win.ToString();
                    if (_league.LeagueIcon != null)
                    {
                        PlayerLeagueIcon.sprite = _league.LeagueIcon.sprite;
                    }
                }
            }

            # endregion

            // Top-ten cap; a league with only 4 entries shows 4 rows.
            int maxDataShow = 10;

            if (maxDataShow > _leagueData.Count)
            {
                maxDataShow = _leagueData.Count;
            }

            for (int i = 0; i < maxDataShow; i++)
            {
                PVPLeagueItem _leagueItem = null;
                int _newRank = i + 1;

                #region Check Available Object

                // Reuses an inactive row from this league's pool and creates a new one under the
                // content only when none is free.
                if (_league.LeagueContentItem.Count == 0)
                {
                    _leagueItem = Instantiate(ItemPrefab, _league.LeagueContent);
                }
                else
                {
                    _leagueItem = _league.LeagueContentItem.Find(l => l.gameObject.activeInHierarchy == false);
                    if (_leagueItem == null)
                    {
                        _leagueItem = Instantiate(ItemPrefab, _league.LeagueContent);
                    }
                }

                #endregion

                // The player's row within the top ten is remembered for centring and flashing.
                if (_leagueData[i].UserID == PVP.PVPData.UserID)
                {
                    _newRank = _myRankinThis;
                    PlayerLeagueItemRect = _leagueItem.MainRect;
                    PlayerLeagueItemImage = _leagueItem.MainImage;
                }

                _leagueItem.gameObject.SetActive(true);
                _league.LeagueContentItem.Add(_leagueItem); // Add League Item Data to List
                _leagueItem.InitializeUI(_leagueData[i].UserID, _newRank, _leagueData[i].UserName, _leagueData[i].Win);
            }

            // A player below tenth place gets an extra row after the top ten, showing their true
            // rank. For example, 25 entries with the player 14th show ranks 1 to 10 and then 14,
            // and with a row height of 80 the content is 80 × 11 = 880 high.
            if (_myRankinThis > 10)
            {
                PVPLeagueItem _leagueItem = null;
                int _newRank = _myRankinThis;
                string _newUserID = _lastData.UserID;
                string _userName = _lastData.UserName;
                int _win = _lastData.Win;
                #region Check Available Object
                if (_league.LeagueContentItem.Count == 0)
                {
                    _leagueItem = Instantiate(ItemPrefab, _league.LeagueContent);
                }
                else
                {
                    _leagueItem = _league.LeagueContentItem.Find(l => l.gameObject.activeInHierarchy == false);
                    if (_leagueItem == null)
                    {
                        _leagueItem = Instantiate(ItemPrefab, _league.LeagueContent);
                    }
                }
                #endregion
                _leagueItem.gameObject.SetActive(true);
                _league.LeagueContentItem.Add(_leagueItem);
                _leagueItem.InitializeUI(_newUserID, _newRank, _userName, _win);
                PlayerLeagueItemRect = _leagueItem.MainRect;
                PlayerLeagueItemImage = _leagueItem.MainImage;
            }

            // The height counts the rows shown, the player's own row included.
            _league.LeagueContent.sizeDelta = new Vector2(_league.LeagueContent.sizeDelta.x,
                LeagueContentHeight * (maxDataShow + (_myRankinThis > 10 ? 1 : 0)));

            if (_canCenter)
            {
                // PlayerLeagueItemRect is the player's own row, set above once it has been shown.
                if (PlayerLeagueItemRect != null)
                {
                    CenterToPlayerRank();
                }
            }
        }

        /// <summary>
        /// Called by the search button, and by RenderLeagueItem when centring is requested.
        /// </summary>
        public void CenterToPlayerRank()
        {
            if (PlayerLeagueItemRect != null)
            {
                CenterScroll(PlayerLeagueItemRect);
            }
        }

        /// <summary>
        /// Forces a canvas layout first so that freshly shown rows report their current positions.
        /// The offset between the target point (LeagueScrollRect's position plus
        /// LeagueScrollOffset) and the row, both in LeagueScroll local space, becomes the new
        /// anchored position directly, tweened over 0.6 seconds.
        /// </summary>
        void CenterScroll(RectTransform obj)
        {
            Canvas.ForceUpdateCanvases();
            Vector2 _correction = (Vector2)LeagueScroll.transform.InverseTransformPoint(new Vector2(LeagueScrollRect.transform.position.x + LeagueScrollOffset.x,
                                      LeagueScrollRect.transform.position.y + LeagueScrollOffset.y)) -
                                  (Vector2)LeagueScroll.transform.InverseTransformPoint(obj.transform.position);
            LeagueScrollRect.DOAnchorPos(_correction, 0.60f);
            // Then flashes the row red three times, each colour change taking 0.5 seconds, and
            // ends on the colour it had when centring began: about 3 seconds in all.
            Color _defaultcolor = PlayerLeagueItemImage.color;
            PlayerLeagueItemImage.DOColor(Color.red, 0.5f).OnComplete(() =>
            {
                PlayerLeagueItemImage.DOColor(_defaultcolor, 0.5f).OnComplete(() =>
                {
                    PlayerLeagueItemImage.DOColor(Color.red, 0.5f).OnComplete(() =>
                    {
                        PlayerLeagueItemImage.DOColor(_defaultcolor, 0.5f).OnComplete(() =>
                        {
                            PlayerLeagueItemImage.DOColor(Color.red, 0.5f).OnComplete(() =>
                            {
                                PlayerLeagueItemImage.DOColor(_defaultcolor, 0.5f).OnComplete(() => { });
                            });
                        });
                    });
                });
            });
        }

        IEnumerator centerScroll(RectTransform obj, float _target)
        {
            bool toTop = true;
            if (_target < LeagueScroll.verticalNormalizedPosition)
            {
                toTop = false;
            }

            if (toTop)
            {
                while (LeagueScroll.verticalNormalizedPosition <= _target)
                {
                    LeagueScroll.verticalNormalizedPosition += Time.deltaTime * 0.5f;
                    yield return null;
                }
            }
            else
            {
                while (LeagueScroll.verticalNormalizedPosition >= _target)
                {
                    LeagueScroll.verticalNormalizedPosition -= Time.deltaTime * 0.5f;
                    yield return null;
                }
            }
        }

        #endregion

        #region Fight

        /// <summary>
        /// Asks PVP for a random opponent from the current league index. When one comes back, it is
        /// turned into stage data and the fight panel opens with UnlimitedStage off.
        /// </summary>
        void FightRandomPlayer()
        {
            Sound.PlayClickSound();
            UI.ShowLoading();
            // The loading overlay is hidden whether an opponent comes back or not; a null user
            // opens no fight.
            PVP.GetRandomUser(PlayerLeagueIndex, _user =>
            {
                if (_user != null)
                {
                    StageResourceData stageData = PVP.GetStageDataFromPVP(_user);
                    UI.FightUI.UnlimitedStage = false;
                    UI.FightUI.OpenPanel(stageData);
                }
                UI.HideLoading();
            });
        }

        /// <summary>
        /// Hands over the reward and card type from the last CheckPVPReward; the claim button is
        /// only shown once the player's wins reach that reward's requirement.
        /// </summary>
        void GetPVPReward()
        {
            PVPGetRewardUI.GivePlayerReward(CurrentPVPReward, CurrentPVPRewardCardType);
        }
        #endregion
    }
}
