using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Quanenex
{
    /// <summary>
    /// One gems pack sold in the gem shop.
    /// </summary>
    [Serializable]
    public class InAppGemsItem
    {
        public string ProductID;
        public int Gems;
    }

    /// <summary>
    /// Sells the starter pack and the gems packs through the store (UnityEngine.Purchasing) and
    /// grants them once the store reports the purchase paid.
    /// </summary>
    public class InAppManager : BaseClass, IStoreListener
    {
        #region Field
        [Header("Product")]
        public string StarterPackID = "starterpack";
        public List<InAppGemsItem> GemsItems = new List<InAppGemsItem>();

        /// <summary>
        /// Extra gems given with every gems pack, for VIP 1 to 5 (index 0 is VIP 1); none until set.
        /// The VIP screen shows them.
        /// </summary>
        [Header("VIP")]
        public int[] VIPBonusGems = new int[5];

        private IStoreController m_StoreController;
        #endregion

        void Start()
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            builder.AddProduct(StarterPackID, ProductType.NonConsumable);
            for (int i = 0; i < GemsItems.Count; i++)
            {
                builder.AddProduct(GemsItems[i].ProductID, ProductType.Consumable);
            }

            UnityPurchasing.Initialize(this, builder);
        }

        #region Function
        /// <summary>
        /// Writes the store's price on the starter pack; does nothing until the store is ready,
        /// which refreshes it again.
        /// </summary>
        public void RefreshProductPrice()
        {
            if (m_StoreController == null)
            {
                return;
            }

            UI.StarterpackUI.hargaText.text = m_StoreController.products.WithID(StarterPackID).metadata.localizedPriceString;
        }

        public void buyStarterPack()
        {
            BuyProduct(StarterPackID);
        }

        /// <summary>
        /// For the gem shop's buttons: index into GemsItems.
        /// </summary>
        public void BuyGems(int _index)
        {
            BuyProduct(GemsItems[_index].ProductID);
        }

        public void setGemsRewardByVIPLevel(int _vipLevel)
        {
            UI.VipUI.setGemAmount(VIPBonusGems[_vipLevel - 1]);
        }

        void BuyProduct(string _productID)
        {
            Sound.PlayClickSound();

            if (m_StoreController == null)
            {
                Notif.ShowNotification("Purchase Failed", 2f);
                return;
            }

            m_StoreController.InitiatePurchase(m_StoreController.products.WithID(_productID));
        }
        #endregion

        #region Store Listener
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            m_StoreController = controller;

            // Outside the UI scene there is no price to show.
            if (UI != null)
            {
                RefreshProductPrice();
            }
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("InApp initialize failed : " + error);
        }

        /// <summary>
        /// The starter pack is granted through ChestRewardUI and never offered again. A gems pack
        /// adds its gems plus the VIP bonus of the level it was bought at; the pack's own gems count
        /// toward the VIP level and toward TopupBonusUI's top-up reward.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            string _productID = e.purchasedProduct.definition.id;

            Data.SaveData.InAppBuyCounter++;

            if (_productID == StarterPackID)
            {
                Data.SaveData.doneStarterPack = true;
                UI.StarterpackUI.ClosePanel();
                UI.ChestReward.GetStarterpackAction();
            }
            else
            {
                InAppGemsItem _item = GemsItems.Find(g => g.ProductID == _productID);
                int _gems = _item.Gems + VIPBonusGems[VIP.VipLevel - 1];

                Inventory.AddGems(_gems);
                Data.SaveData.GemsVIPHistory.IncreaseBy(_item.Gems);

                Notif.ShowNotification("+" + _gems + " Gems", 1f);
                UI.TopupBonusUI.GetTopupBonus(_item.Gems);
            }

            Data.SaveGameData();
            VIP.checkVIPstatus();

            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// An unpaid or cancelled purchase grants nothing; the player is told.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.Log("InApp purchase failed : " + product.definition.id + " " + failureReason);
            Notif.ShowNotification("Purchase Failed", 2f);
        }
        #endregion
    }
}
