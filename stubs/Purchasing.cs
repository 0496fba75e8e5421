// Stand-in for the Unity IAP package (UnityEngine.Purchasing), written from the game's calls. The
// store answers unpaid: every purchase fails, and only a test's own call to
// UnityPurchasing.CompletePurchaseForTest makes one go through. Apple's restore restores nothing.
using System;
using System.Collections.Generic;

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

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        internal List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.Find(product => product.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }
    }

    public interface IPurchasingModule
    {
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

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);

        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);

        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The product type is ignored, and the store-specific id is always set equal to the
            // id.
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id }, availableToPurchase = true });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener listener;

            public ProductCollection products { get; set; }

            public void InitiatePurchase(Product product)
            {
                // Every purchase fails at once with PaymentDeclined, unlike the real store, which
                // runs a purchase flow and can succeed.
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                // Any extension type gets this same store object.
                return (T)(IStoreExtension)this;
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                // Restoring reports success at once without restoring any purchase.
                callback(true);
            }
        }

        private static Store store;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            store = new Store { listener = listener, products = builder.products };
            // Initialization completes synchronously inside Initialize, whereas Unity IAP reports
            // it later through the listener.
            listener.OnInitialized(store, store);
        }

        // Not in the package: a test's own call, with which the payment for this product goes through.
        public static void CompletePurchaseForTest(string productId)
        {
            store.listener.ProcessPurchase(new PurchaseEventArgs(store.products.WithID(productId)));
        }
    }
}
