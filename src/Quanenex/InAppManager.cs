using UnityEngine;
using UnityEngine.Purchasing;

namespace Quanenex
{
    /// <summary>
    /// Sells the starter pack through the store (UnityEngine.Purchasing) and grants it once the
    /// store reports the purchase paid.
    /// </summary>
    public class InAppManager : BaseClass, IStoreListener
    {
        #region Field
        [Header("Product")]
        public string StarterPackID = "starterpack";

        /// <summary>
        /// The VIP screen's bonus gems for VIP 1 to 5 (index 0 is VIP 1); none until set.
        /// </summary>
        [Header("VIP")]
        public int[] VIPBonusGems = new int[5];

        private IStoreController m_StoreController;
        #endregion

        void Start()
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            builder.AddProduct(StarterPackID, ProductType.NonConsumable);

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
        /// The starter pack is granted through ChestRewardUI and never offered again.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Data.SaveData.InAppBuyCounter++;

            if (e.purchasedProduct.definition.id == StarterPackID)
            {
                Data.SaveData.doneStarterPack = true;
                UI.StarterpackUI.ClosePanel();
                UI.ChestReward.GetStarterpackAction();
            }

            Data.SaveGameData();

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
