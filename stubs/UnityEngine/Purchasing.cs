// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that knows the products it is given and
// answers unpaid. Initialize answers at once; a purchase fails as cancelled by the player; a restore
// answers true with nothing restored. Only a test's own StandInStore.AnswerPaid = true makes a
// purchase go through. Written from what src/PurchaseManager.cs calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, UserCancelled, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        StandardPurchasingModule() { }
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        ConfigurationBuilder() { }
        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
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
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension { }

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
        /// <summary>Answers OnInitialized at once with the stand-in store.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Debug.Log("store: initialized with " + builder.products.Count + " product(s)");
            var store = new StandInStore(listener, builder.products);
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>
    /// The store the stand-in answers with. It answers unpaid unless a test sets AnswerPaid; no start,
    /// setting or environment variable sets it.
    /// </summary>
    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        /// <summary>Set only by a test: purchases then go through ProcessPurchase.</summary>
        public static bool AnswerPaid;

        readonly IStoreListener listener;
        readonly Dictionary<string, Product> products = new Dictionary<string, Product>();

        internal StandInStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            foreach (ProductDefinition d in definitions) products[d.id] = new Product(d);
        }

        public void InitiatePurchase(string productId)
        {
            if (productId == null || !products.TryGetValue(productId, out Product product))
            {
                Debug.Log("store: purchase " + productId + " failed: no such product");
                listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
            }
            else if (AnswerPaid)
            {
                Debug.Log("store: purchase " + productId + " paid");
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            else
            {
                Debug.Log("store: purchase " + productId + " not paid (cancelled)");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
            }
        }

        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

        public void RestoreTransactions(Action<bool> callback)
        {
            Debug.Log("store: restore, nothing to restore");
            if (callback != null) callback(true);
        }
    }
}
