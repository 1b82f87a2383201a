// Stand-in for Unity IAP (namespace UnityEngine.Purchasing), for running the game here: only the
// small part the game's IAP script calls, with no store behind it. UnityPurchasing.Initialize sets
// up the products at once and calls OnInitialized. Every purchase answers unpaid: InitiatePurchase
// calls OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined). The only way to make a
// purchase pay is a test's own call to FakeStore.ApproveNextPurchase() (see FakeStore.cs).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
    }

    /// <summary>Never given: the store always initializes.</summary>
    public enum InitializationFailureReason
    {
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
    }

    public class ProductDefinition
    {
        public string id { get; }

        public ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }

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

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Sets the store up at once and calls OnInitialized.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new FakeStore.Controller(listener, builder.definitions.Select(d => new Product(d)));
            listener.OnInitialized(controller, controller);
        }
    }
}
