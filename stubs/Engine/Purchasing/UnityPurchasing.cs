// Stands in for Unity IAP (UnityEngine.Purchasing): there is no store, so initialisation always fails and nothing is paid.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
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

    public enum ProductType
    {
        Consumable
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseFailureReason
    {
    }

    public enum PurchaseProcessingResult
    {
        Pending
    }

    /// <summary>A product's store ids; the first one added is the one the store answers to.</summary>
    public class IDs : IEnumerable
    {
        internal readonly List<string> StoreIds = new List<string>();

        /// <summary>
        /// The store names are ignored, and every id goes into one list. Unity keeps each id under
        /// the stores given, and a product uses the id named for the active store.
        /// </summary>
        public void Add(string id, params string[] stores)
        {
            StoreIds.Add(id);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return StoreIds.GetEnumerator();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            Products.Add(new ProductDefinition { id = id, storeSpecificId = storeIDs.StoreIds[0] });
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }

        public string storeSpecificId { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }

        public decimal localizedPrice { get; internal set; }

        public string isoCurrencyCode { get; internal set; }

        public string localizedTitle { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }

        public ProductMetadata metadata { get; internal set; }

        public bool availableToPurchase { get; internal set; }

        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        public Product[] all { get; internal set; }

        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);

        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// TEST ONLY: null (always, unless a test sets it) makes Initialize fail. A test that sets
        /// it to prices by product id gets a store that initialises with them and whose purchases
        /// end in ProcessPurchase with a receipt.
        /// </summary>
        public static Dictionary<string, decimal> TestOnlyStorePrices;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Both callbacks run inside this call, whereas Unity IAP initialises asynchronously
            // and reports back later.
            if (TestOnlyStorePrices == null)
            {
                listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
                return;
            }

            var store = new TestStore(listener, builder.Products, TestOnlyStorePrices);
            listener.OnInitialized(store, store);
        }

        private sealed class TestStore : IStoreController, IExtensionProvider
        {
            private readonly IStoreListener _listener;

            public TestStore(IStoreListener listener, List<ProductDefinition> definitions, Dictionary<string, decimal> prices)
            {
                _listener = listener;
                products = new ProductCollection
                {
                    all = definitions.Select(d =>
                    {
                        decimal price;
                        var listed = prices.TryGetValue(d.id, out price);
                        return new Product
                        {
                            definition = d,
                            availableToPurchase = listed,
                            metadata = new ProductMetadata
                            {
                                localizedPrice = price,
                                localizedPriceString = string.Format(CultureInfo.InvariantCulture, "${0:0.00}", price),
                                isoCurrencyCode = "USD",
                                localizedTitle = d.id,
                            },
                        };
                    }).ToArray(),
                };
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                // Any product is accepted, even one whose availableToPurchase is false, where
                // Unity reports it through OnPurchaseFailed.
                product.receipt = "test-receipt:" + product.definition.storeSpecificId;
                // ProcessPurchase is called at once and its result is ignored. A Pending answer
                // leaves nothing waiting here, since ConfirmPendingPurchase does nothing.
                _listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }

            public void ConfirmPendingPurchase(Product product)
            {
            }
        }
    }
}
