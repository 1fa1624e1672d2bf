// Stand-in for Unity IAP (app store billing): initializing succeeds at once with the products the
// game added; every purchase is declined and restoring finds nothing, so nothing is ever paid for.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>What the stand-in store calls on the game's listener. Unity's OnInitializeFailed and
    /// ProcessPurchase are left out: initializing always succeeds and no purchase goes through.</summary>
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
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

    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> Products = new List<Product>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.Add(new Product(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Calls listener.OnInitialized at once with a store holding the added products.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore store = new StandInStore(listener, new ProductCollection(builder.Products));
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>The store behind the controller and the extensions: it declines every purchase.</summary>
    internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private readonly IStoreListener listener;

        public StandInStore(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(Product product)
        {
            Debug.Log("Purchasing: " + product.definition.id + " declined");
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            Debug.Log("Purchasing: restore found nothing");
            callback(false);
        }
    }
}
