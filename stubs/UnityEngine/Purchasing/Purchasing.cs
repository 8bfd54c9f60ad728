// Stand-in for the billing service (not Unity IAP): Initialize hands the listener a controller
// with the builder's products; a purchase answers unpaid (OnPurchaseFailed) unless a test's own
// call has set the next purchase to be paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
        public ProductType type;
    }

    // The stand-in store knows no prices: metadata is what the builder named, price 0.
    public class ProductMetadata
    {
        public string localizedTitle = "", localizedDescription = "", isoCurrencyCode = "", localizedPriceString = "";
        public decimal localizedPrice;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
        public bool availableToPurchase = true;
    }

    public class ProductCollection
    {
        internal readonly List<Product> list = new List<Product>();
        public Product[] all { get { return list.ToArray(); } }
        public Product WithID(string id) { return list.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs { }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule module, params IPurchasingModule[] more) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Set by a test's own call: the next purchase is paid. Nothing else sets it.</summary>
        public static bool NextPurchasePaid;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new StoreController(listener);
            foreach (ProductDefinition d in builder.products)
                controller.collection.list.Add(new Product { definition = d, metadata = new ProductMetadata { localizedTitle = d.id } });
            // OnInitialized runs inside this call, before Initialize returns; Unity IAP reports
            // initialization later, asynchronously.
            listener.OnInitialized(controller, new Extensions());
        }

        class StoreController : IStoreController
        {
            readonly IStoreListener listener;
            internal readonly ProductCollection collection = new ProductCollection();
            public StoreController(IStoreListener listener) { this.listener = listener; }
            public ProductCollection products { get { return collection; } }

            public void InitiatePurchase(Product product)
            {
                bool paid = NextPurchasePaid;
                NextPurchasePaid = false;
                // The listener is answered inside InitiatePurchase, with empty event args, whereas
                // Unity IAP answers later once the store replies.
                if (paid) listener.ProcessPurchase(new PurchaseEventArgs());
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        class Extensions : IExtensionProvider, IAppleExtensions
        {
            public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
            /// <summary>
            /// Reports false at once with nothing replayed, unlike a real restore through the App
            /// Store.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) { callback(false); }
        }
    }
}
