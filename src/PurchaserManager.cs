using System;
using UnityEngine.Purchasing;

/// <summary>
/// Wraps Unity IAP for the five consumable gem packs and credits diamonds when a purchase
/// completes.
/// </summary>
public class PurchaserManager : SingletonMono<PurchaserManager>, IStoreListener  
{
    private IStoreController m_StoreController;          // The Unity Purchasing system.
    private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // General product identifiers for the consumable products.
    // Use these handles in the code to reference which product to purchase. Also use these values 
    // when defining the Product Identifiers on the store.
    public static string kProductIDgem1 = "gem1";
    public static string kProductIDgem2 = "gem2";
    public static string kProductIDgem3 = "gem3";
    public static string kProductIDgem4 = "gem4";
    public static string kProductIDgem5 = "gem5";

    /// <summary>
    /// Starts store initialization early. Purchases and prices are unavailable until OnInitialized
    /// runs.
    /// </summary>
    void Awake()
    {   // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
            InitializePurchasing();
    }

    void Start()
    {
    }

    public void InitializePurchasing()
    {   // If we have already connected to Purchasing ...
        if (IsInitialized())
            return;// ... we are done here.

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier.
        builder.AddProduct(kProductIDgem1, ProductType.Consumable);
        builder.AddProduct(kProductIDgem2, ProductType.Consumable);
        builder.AddProduct(kProductIDgem3, ProductType.Consumable);
        builder.AddProduct(kProductIDgem4, ProductType.Consumable);
        builder.AddProduct(kProductIDgem5, ProductType.Consumable);
        // This call returns immediately. The outcome arrives later through OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {   // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyProductID(string productId)
    {   // If Purchasing has been initialized ...
        // A request made before initialization finishes is only logged and is not queued.
        if (IsInitialized())
        {   // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                UnityEngine.Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {   // ... report the product look-up failure situation  
                UnityEngine.Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {   // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
            UnityEngine.Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP.
    public void RestorePurchases()
    {   // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {   // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            UnityEngine.Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ||
            UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer)
        {   // ... begin restoring purchases
            UnityEngine.Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                UnityEngine.Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {   // We are not running on an Apple device. No work is necessary to restore purchases.
            UnityEngine.Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + UnityEngine.Application.platform);
        }
    }

    // 看使用者是否有購買
    public bool ProductHasReceipt(string productID)
    {
        // Before initialization every product reports no receipt.
        if (m_StoreController == null)
            return false;
        Product product = m_StoreController.products.WithID(productID);
        return product != null && product.hasReceipt;
    }

    #region  **********  ProductPrice  **********  
    public string ProductPrice(string productID)
    {
        // Before initialization the button shows the fixed text "Buy" instead of a localized
        // price.
        if (m_StoreController == null)
            return "Buy";

        Product product = m_StoreController.products.WithID(productID);
        return product.metadata.localizedPriceString;
    }
    #endregion

    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {   // Purchasing has succeeded initializing. Collect our Purchasing references.
        UnityEngine.Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {   // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        UnityEngine.Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Diamond amounts per pack are gem1 200, gem2 600, gem3 1500, gem4 4000 and gem5 12000. Ids
    /// are compared ordinally, so case must match the store exactly.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {   // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDgem1, StringComparison.Ordinal))
        {
            UnityEngine.Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // The credit goes through GameMainSystem rather than PlayerDataSystem directly.
            SingletonMono<GameMainSystem>.Instance.Daimond += 200;
            
            // 顯示畫面
            SingletonMono<PopupPageDaimondAdd>.Instance.OpenPage();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDgem2, StringComparison.Ordinal))
        {
            UnityEngine.Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            SingletonMono<GameMainSystem>.Instance.Daimond += 600;
            
            // 顯示畫面
            SingletonMono<PopupPageDaimondAdd>.Instance.OpenPage();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDgem3, StringComparison.Ordinal))
        {
            UnityEngine.Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            SingletonMono<GameMainSystem>.Instance.Daimond += 1500;
            
            // 顯示畫面
            SingletonMono<PopupPageDaimondAdd>.Instance.OpenPage();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDgem4, StringComparison.Ordinal))
        {
            UnityEngine.Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            SingletonMono<GameMainSystem>.Instance.Daimond += 4000;
            
            // 顯示畫面
            SingletonMono<PopupPageDaimondAdd>.Instance.OpenPage();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDgem5, StringComparison.Ordinal))
        {
            UnityEngine.Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            SingletonMono<GameMainSystem>.Instance.Daimond += 12000;
            
            // 顯示畫面
            SingletonMono<PopupPageDaimondAdd>.Instance.OpenPage();
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            // An unrecognized id credits nothing. The method still returns Complete, so the store
            // will not deliver that purchase again.
            UnityEngine.Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Nothing is credited or rolled back here. The log shows the store-specific id, not the
    /// general one.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {   // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        UnityEngine.Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
