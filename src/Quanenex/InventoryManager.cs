using System;

namespace Quanenex
{
    /// <summary>
    /// The player's coins, gems, level and experience. Every value lives in Data.SaveData as a
    /// Currency; this class only reads and changes them.
    /// </summary>
    public class InventoryManager : BaseClass
    {
        #region Property
        public string CoinsDisplay { get { return Data.SaveData.Coins.Display; } }
        public long CoinsDisplayLong { get { return Data.SaveData.Coins.DisplayLong; } }

        public string GemsDisplay { get { return Data.SaveData.Gems.Display; } }
        public long GemsDisplayLong { get { return Data.SaveData.Gems.DisplayLong; } }

        public string PlayerLevelDisplay { get { return Data.SaveData.PlayerLevel.Display; } }
        public int PlayerLevelDisplayNumber { get { return (int)Data.SaveData.PlayerLevel.DisplayLong; } }

        /// <summary>
        /// Share of the next level reached, 0 to 1: the experience is counted from the last level
        /// up, e.g. 30 of the 120 the next level needs gives 0.25.
        /// </summary>
        public float ExperienceFill
        {
            get { return (float)Data.SaveData.Experience.DisplayLong / Resources.PlayerResource.GetNextPlayerLevelRequiredXP(); }
        }
        #endregion

        #region Coins
        /// <summary>
        /// The history keeps every coin ever added. Only a call with _save true writes the save
        /// file; the other callers save once themselves after all their rewards.
        /// </summary>
        public void AddCoins(int _value, bool _save = false)
        {
            Data.SaveData.Coins.IncreaseBy(_value);
            Data.SaveData.CoinsHstory.IncreaseBy(_value);
            RefreshTopBar();

            if (_save)
            {
                Data.SaveGameData();
            }
        }

        public bool HaveEnoughCoins(int _value)
        {
            return Data.SaveData.Coins.CanBeDecreasedBy(_value);
        }

        public void ReduceCoins(int _value)
        {
            Data.SaveData.Coins.DecreaseBy(_value);
            RefreshTopBar();
        }
        #endregion

        #region Gems
        /// <summary>
        /// Same as AddCoins. The VIP history (GemsVIPHistory) is not counted here.
        /// </summary>
        public void AddGems(int _value, bool _save = false)
        {
            Data.SaveData.Gems.IncreaseBy(_value);
            Data.SaveData.GemsHistory.IncreaseBy(_value);
            RefreshTopBar();

            if (_save)
            {
                Data.SaveGameData();
            }
        }

        public bool HaveEnoughGems(int _value)
        {
            return Data.SaveData.Gems.CanBeDecreasedBy(_value);
        }

        public void ReduceGems(int _value)
        {
            Data.SaveData.Gems.DecreaseBy(_value);
            RefreshTopBar();
        }

        /// <summary>
        /// Takes the threshold of the VIP level just reached off the VIP history, so the next level
        /// counts from zero again, e.g. 1200 less 200 leaves 1000 toward VIP 3.
        /// </summary>
        public void ResetVIPGems(long _value)
        {
            Data.SaveData.GemsVIPHistory.DecreaseBy(_value);
        }

        /// <summary>
        /// The top bar shows coins and gems as they change; outside the UI scene there is none.
        /// </summary>
        void RefreshTopBar()
        {
            if (UI != null)
            {
                UI.RefreshResourceText();
            }
        }
        #endregion

        #region Level
        public void AddExperience(int _value)
        {
            Data.SaveData.Experience.IncreaseBy(_value);
        }

        /// <summary>
        /// The next level's XPRequired is counted from the last level up, not from level 1.
        /// </summary>
        public bool CanLevelUp()
        {
            return Data.SaveData.Experience.CanBeDecreasedBy(Resources.PlayerResource.GetNextPlayerLevelRequiredXP());
        }

        /// <summary>
        /// Spends the experience the next level needs and raises the level by one, then calls
        /// OnComplete, all before it returns, so callers can loop while CanLevelUp.
        /// </summary>
        public void DoLevelUp(Action OnComplete)
        {
            Data.SaveData.Experience.DecreaseBy(Resources.PlayerResource.GetNextPlayerLevelRequiredXP());
            Data.SaveData.PlayerLevel.IncreaseBy(1);

            Analytic.LogPlayerLevelUp(PlayerLevelDisplayNumber);

            if (OnComplete != null)
            {
                OnComplete();
            }
        }
        #endregion
    }
}
