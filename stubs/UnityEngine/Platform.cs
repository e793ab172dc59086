// Stand-in for the Unity engine's platform services (not Unity's code): the Android activity and the
// in-app store. Neither reaches a device or a store: the activity records and prints each call and
// never answers; the store answers every purchase as unpaid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Every call the scripts made on the activity, as "Method(arg, ...)".</summary>
        public static readonly List<string> calls = new List<string>();
        /// <summary>Where each call is printed; the host sets standard output.</summary>
        public static System.IO.TextWriter output;

        public void Call(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args) + ")";
            calls.Add(call);
            output?.WriteLine("activity: " + call);
        }
        /// <summary>
        /// Only "currentActivity" gives an object here, and it is a new empty one; any other field
        /// gives null, unlike Unity, which reads the Java static field.
        /// </summary>
        public T GetStatic<T>(string fieldName) where T : class =>
            fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : null;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// The class name is ignored in this stub.
        /// </summary>
        public AndroidJavaClass(string className) { }
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public static class GooglePlay { public const string Name = "GooglePlay"; }

    public interface IPurchasingModule { }
    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> ids = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (var s in stores) ids[s] = id; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => ids.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => ids.GetEnumerator();
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
        public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
    }

    public class ProductMetadata { public string localizedPriceString { get; internal set; } = ""; }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase { get; internal set; } = true;
        public Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The first store id is taken whatever its store, unlike Unity, which uses the id
            // given for the store in use.
            string specific = storeIDs.Select(p => p.Value).FirstOrDefault() ?? id;
            products.Add(new ProductDefinition(id, specific, type));
            return this;
        }
    }

    /// <summary>The store stand-in: products with the prices the host gives, every purchase unpaid.</summary>
    public static class UnityPurchasing
    {
        /// <summary>Localized price strings by product id, as the host gives them.</summary>
        public static readonly Dictionary<string, string> prices = new Dictionary<string, string>();
        /// <summary>Product ids whose purchase the store refused.</summary>
        public static readonly List<string> refused = new List<string>();

        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();
            public void InitiatePurchase(Product product)
            {
                refused.Add(product.definition.id);
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
            public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;
            /// <summary>
            /// Answers false at once in this stub, with nothing restored.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) => callback(false);
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener };
            foreach (var d in builder.products)
            {
                var p = new Product(d);
                p.metadata.localizedPriceString = prices.TryGetValue(d.id, out var price) ? price : "";
                store.products.all.Add(p);
            }
            // OnInitialized runs before Initialize returns, unlike Unity, which calls it later
            // once the store has replied.
            listener.OnInitialized(store, store);
        }
    }
}
