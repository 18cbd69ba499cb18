/*
 * Reports how many seconds remain on three shop bonus cooldowns, each measured from a
 * last-activation time stored in the save data. The three Refresh methods follow one pattern and
 * report through a callback rather than a return value.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Quanenex
{
    public class ShopManager: BaseClass
    {
        /// <summary>
        /// Cooldown lengths in seconds, since they are compared with elapsed TotalSeconds.
        /// </summary>
        public int ChestBonusCooldownTime;
        public int CoinsBonusCooldownTime;
        public int GemsBonusCooldownTime;

        public DateTime LastChestBonusActive
        {
            get { return Data.SaveData.ChestBonusLastActive; }
        }
        public DateTime LastCoinsBonusActive
        {
            get { return Data.SaveData.CoinsBonusLastActive; }
        }
        public DateTime LastGemsBonusActive
        {
            get { return Data.SaveData.GemsBonusLastActive; }
        }
        /// <summary>
        /// The remaining time is the cooldown minus the seconds elapsed since the last activation,
        /// using local DateTime.Now: a 3600-second cooldown activated 1000 seconds ago reports
        /// 2600. Once it has elapsed, the callback gets 0 instead of a negative value, and a null
        /// callback means nothing is reported.
        /// </summary>
        public void RefreshChestBonus(Action<float> OnCallback)
        {
            TimeSpan Duration = DateTime.Now - LastChestBonusActive;
            float i = ChestBonusCooldownTime - (float)(Duration.TotalSeconds);
            if (i <= 0)
            {
                if (OnCallback != null)
                {
                    OnCallback(0);
                }
                return;
            }
            if (OnCallback != null)
            {
                OnCallback(i);
            }
        }
        public void RefreshCoinsBonus(Action<float> OnCallback)
        {
            TimeSpan Duration = DateTime.Now - LastCoinsBonusActive;
            float i = CoinsBonusCooldownTime - (float)(Duration.TotalSeconds);
            if (i <= 0)
            {
                if (OnCallback != null)
                {
                    OnCallback(0);
                }
                return;
            }
            if (OnCallback != null)
            {
                OnCallback(i);
            }
        }
        public void RefreshGemsBonus(Action<float> OnCallback)
        {
            TimeSpan Duration = DateTime.Now - LastGemsBonusActive;
            float i = GemsBonusCooldownTime - (float)(Duration.TotalSeconds);
            if (i <= 0)
            {
                if (OnCallback != null)
                {
                    OnCallback(0);
                }
                return;
            }
            if (OnCallback != null)
            {
                OnCallback(i);
            }
        }
    }
}
