// Stand-in for Unity IAP (UnityEngine.Purchasing): the store initializes with the products asked for and answers every purchase unpaid (OnPurchaseFailed), unless a test has called UnityPurchasing.StubSetPaid for that product.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Only Consumable exists here; Unity IAP also has NonConsumable and Subscription.
    /// </summary>
    public enum ProductType
    {
        Consumable,
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown,
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending,
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> _ids = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
                _ids[store] = id;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return _ids.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// Only the GooglePlay entry of storeIDs becomes the store-specific id. Ids for other
        /// stores are dropped, and without a GooglePlay entry the product id is used.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string storeId = id;
            if (storeIDs != null)
            {
                foreach (KeyValuePair<string, string> pair in storeIDs)
                {
                    if (pair.Key == "GooglePlay")
                        storeId = pair.Value;
                }
            }
            products.Add(new ProductDefinition(id, storeId));
            return this;
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
    }

    /// <summary>
    /// Products here carry no metadata such as price or title, and availableToPurchase is always
    /// true.
    /// </summary>
    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; private set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        readonly List<Product> _all;

        internal ProductCollection(List<Product> products)
        {
            _all = products;
        }

        public Product WithID(string id)
        {
            return _all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public static class UnityPurchasing
    {
        static readonly Dictionary<string, string> _paid = new Dictionary<string, string>();

        /// <summary>
        /// Test hook of the stand-in: the next purchase of this product goes through to ProcessPurchase
        /// with this receipt (once). Nothing else ever makes a purchase succeed.
        /// </summary>
        public static void StubSetPaid(string productId, string receipt)
        {
            _paid[productId] = receipt ?? "";
        }

        internal static bool TakePaid(string productId, out string receipt)
        {
            if (_paid.TryGetValue(productId, out receipt))
            {
                _paid.Remove(productId);
                return true;
            }
            return false;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            Store store = new Store(listener, builder.products);
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider
        {
            readonly IStoreListener _listener;
            int _transaction;

            public Store(IStoreListener listener, List<ProductDefinition> definitions)
            {
                _listener = listener;
                products = new ProductCollection(definitions.ConvertAll(d => new Product(d)));
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                string receipt;
                if (product != null && TakePaid(product.definition.id, out receipt))
                {
                    product.transactionID = "stub-transaction-" + (++_transaction);
                    product.receipt = receipt;
                    // The result of ProcessPurchase is ignored, so a Pending answer is never held;
                    // ConfirmPendingPurchase does nothing either.
                    _listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }

            public void ConfirmPendingPurchase(Product product)
            {
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                // Every extension comes back as default, which is null for the interfaces here.
                // Unity IAP returns an extension object, such as IAppleExtensions.
                return default(T);
            }
        }
    }
}
