// Stand-in for Unity IAP (namespace UnityEngine.Purchasing), for running the game here: only the
// small part the game's IAP script calls, with no store behind it. UnityPurchasing.Initialize sets
// up the products at once and calls OnInitialized. Every purchase answers unpaid: InitiatePurchase
// calls OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined). The only way to make a
// purchase pay is a test's own call to FakeStore.ApproveNextPurchase() (see FakeStore.cs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription,
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown,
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
        Unknown,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending,
    }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductType type { get; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public bool availableToPurchase => true;

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class ProductCollection
    {
        readonly List<Product> list;

        internal ProductCollection(IEnumerable<Product> products)
        {
            list = products.ToList();
        }

        public Product[] all => list.ToArray();

        /// <summary>The product with that id, or null.</summary>
        public Product WithID(string id) => list.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance() => instance;
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        /// <summary>Adds a product; a second product with the same id is ignored.</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (definitions.All(d => d.id != id))
            {
                definitions.Add(new ProductDefinition(id, type));
            }
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Sets the store up at once: OnInitialized, or OnInitializeFailed when no product was added.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.definitions.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            var controller = new FakeStore.Controller(listener, builder.definitions.Select(d => new Product(d)));
            listener.OnInitialized(controller, controller);
        }
    }
}
