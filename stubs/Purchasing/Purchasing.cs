// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that knows the products it was given and
// answers every purchase unpaid (PaymentDeclined). Only a test may set it paid, through
// StandardPurchasingModule.SetPaidForTests (SDK stand-in; not Unity's code).
using System.Collections.Generic;
using SdkStandIn;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public interface IPurchasingModule
    {
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();

        // Stand-in: false (unpaid) unless a test sets it.
        internal static bool Paid;

        public static StandardPurchasingModule Instance()
        {
            return s_Instance;
        }

        // Stand-in: only a test's own call sets the store paid; nothing else does.
        public static void SetPaidForTests(bool paid)
        {
            Paid = paid;
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public class ProductMetadata
    {
        // No store to price it: a placeholder price.
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
    }

    public class ProductCollection
    {
        private readonly List<Product> m_Products = new List<Product>();

        internal void Add(Product product)
        {
            m_Products.Add(product);
        }

        public Product WithID(string id)
        {
            foreach (Product product in m_Products)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection Products = new ProductCollection();

        /// <summary>
        /// The modules passed in are ignored.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// The product type is ignored; every type is stored and sold the same way.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Product product = new Product();
            product.definition = new ProductDefinition();
            product.definition.id = id;
            product.metadata = new ProductMetadata();
            // Every product gets this same fixed price, unlike Unity IAP, which takes prices from
            // the store.
            product.metadata.localizedPriceString = "$0.01";
            Products.Add(product);
            return this;
        }
    }

    internal class StandInStore : IStoreController, IExtensionProvider
    {
        private readonly IStoreListener m_Listener;
        private readonly ProductCollection m_Products;

        public StandInStore(IStoreListener listener, ProductCollection products)
        {
            m_Listener = listener;
            m_Products = products;
        }

        public ProductCollection products
        {
            get { return m_Products; }
        }

        // Unpaid: the listener hears PaymentDeclined. Set paid by a test: ProcessPurchase.
        public void InitiatePurchase(Product product)
        {
            if (product == null)
            {
                Debug.Log("[purchasing] unknown product");
                return;
            }
            Debug.Log("[purchasing] purchase " + product.definition.id + (StandardPurchasingModule.Paid ? " paid" : " declined"));
            if (StandardPurchasingModule.Paid)
            {
                PurchaseEventArgs args = new PurchaseEventArgs();
                args.purchasedProduct = product;
                NextFrame.Run(() => m_Listener.ProcessPurchase(args));
            }
            else
            {
                NextFrame.Run(() => m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
            }
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Initialization never fails in this stub. OnInitialized is always called and
        /// OnInitializeFailed never is, unlike Unity IAP, which can fail when the store or products
        /// are unavailable.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore store = new StandInStore(listener, builder.Products);
            NextFrame.Run(() => listener.OnInitialized(store, store));
        }
    }
}
