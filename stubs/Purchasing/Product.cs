// Stand-in for Unity IAP (app store billing): the products, their definitions and the
// purchase event that the billing stand-in hands to the game.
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

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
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

    public class ProductDefinition
    {
        internal ProductDefinition(string id)
        {
            this.id = id;
            storeSpecificId = id;
        }

        public string id { get; }
        public string storeSpecificId { get; }
    }

    public class ProductMetadata
    {
        /// <summary>The stand-in store has no price list, so this is empty.</summary>
        public string localizedPriceString { get; } = string.Empty;
    }

    public class Product
    {
        /// <summary>The type is not kept: nothing in the stand-in store depends on it.</summary>
        public Product(string id, ProductType type)
        {
            definition = new ProductDefinition(id);
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase => true;

        /// <summary>Nothing is ever bought from the stand-in store, so no receipt is held.</summary>
        public bool hasReceipt => false;
    }

    public class ProductCollection
    {
        private readonly Product[] products;

        public ProductCollection(IEnumerable<Product> products)
        {
            this.products = new List<Product>(products).ToArray();
        }

        /// <summary>The product with this id, or null.</summary>
        public Product WithID(string id)
        {
            foreach (Product product in products)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }
}
