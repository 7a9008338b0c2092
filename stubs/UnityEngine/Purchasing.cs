// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that knows the products it is given and
// answers unpaid. Initialize answers at once; a purchase fails as cancelled by the player; a restore
// answers true with nothing restored; no purchase goes through. Written from what
// src/PurchaseManager.cs calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { ProductUnavailable, UserCancelled }
    /// <summary>The stand-in store never fails to start, so it names no reason.</summary>
    public enum InitializationFailureReason { }

    public class ProductDefinition
    {
        public string id { get; private set; }
        internal ProductDefinition(string id) { this.id = id; }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    /// <summary>A purchase that went through; the stand-in store never makes one.</summary>
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        PurchaseEventArgs() { }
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
            products.Add(new ProductDefinition(id));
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

    /// <summary>The store the stand-in answers with: every purchase is left unpaid.</summary>
    class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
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
