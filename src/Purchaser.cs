using System;
using UnityEngine;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, UnityEngine.Purchasing.IStoreListener
{
	public static Purchaser Instance;

    // Product identifiers for all products capable of being purchased: "convenience" general identifiers for use with Purchasing, and their store-specific identifier counterparts 
    // for use with and outside of Unity Purchasing. Define store-specific identifiers also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)
    private static string kProductIDNonConsumable_1  = "art_1";
	private static string kProductNameGooglePlayNonConsumable_1  = "talking_001_id_1";

    private static string kProductIDNonConsumable_2  = "art_2";
	private static string kProductNameGooglePlayNonConsumable_2  = "talking_001_id_2";

    private static string kProductIDNonConsumable_3  = "art_3";
	private static string kProductNameGooglePlayNonConsumable_3  = "talking_001_id_3";

    private static string kProductIDNonConsumable_4  = "art_4";
	private static string kProductNameGooglePlayNonConsumable_4  = "talking_001_id_4";

	private static string kProductIDNonConsumable_5  = "art_5";
	private static string kProductNameGooglePlayNonConsumable_5  = "talking_001_id_noads";

	public static string kProductIDNonConsumable_localPrice_1  = "";
	public static string kProductIDNonConsumable_localPrice_2  = "";
	public static string kProductIDNonConsumable_localPrice_3  = "";
	public static string kProductIDNonConsumable_localPrice_4  = "";
	public static string kProductIDNonConsumable_localPrice_5  = "";

	private static UnityEngine.Purchasing.IStoreController m_StoreController;          // The Unity Purchasing system.
    private static UnityEngine.Purchasing.IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	/// <summary>
	/// Only the first Purchaser survives scene loads. A duplicate returns before it can touch the
	/// store.
	/// </summary>
	public void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad (gameObject);
		}
		else if (Instance != this)
		{
			Destroy (gameObject);
			return;
		}

		// m_StoreController is static, so once initialization has completed a new Purchaser does
		// not start it again.
		if (m_StoreController == null) 
		{
			InitializePurchasing();
		}
	}

	public void InitializePurchasing() 
	{
        // If we have already connected to Purchasing ...
		if (IsInitialized ())
        {
            // ... we are done here.
			return;
		}

        // Create a builder, first passing in a suite of Unity provided stores.
		var builder = UnityEngine.Purchasing.ConfigurationBuilder.Instance(UnityEngine.Purchasing.StandardPurchasingModule.Instance());
            
		// Products 1 to 4 are registered as consumable, so each can be bought again and is
		// credited anew in ProcessPurchase. Product 5 is non-consumable.
		builder.AddProduct (kProductIDNonConsumable_1, UnityEngine.Purchasing.ProductType.Consumable, new UnityEngine.Purchasing.IDs {
			{kProductNameGooglePlayNonConsumable_1, UnityEngine.Purchasing.GooglePlay.Name}
		});

		builder.AddProduct (kProductIDNonConsumable_2, UnityEngine.Purchasing.ProductType.Consumable, new UnityEngine.Purchasing.IDs {
			{kProductNameGooglePlayNonConsumable_2, UnityEngine.Purchasing.GooglePlay.Name}
		});

		builder.AddProduct (kProductIDNonConsumable_3, UnityEngine.Purchasing.ProductType.Consumable, new UnityEngine.Purchasing.IDs {
			{kProductNameGooglePlayNonConsumable_3, UnityEngine.Purchasing.GooglePlay.Name}
		});

		builder.AddProduct (kProductIDNonConsumable_4, UnityEngine.Purchasing.ProductType.Consumable, new UnityEngine.Purchasing.IDs {
			{kProductNameGooglePlayNonConsumable_4, UnityEngine.Purchasing.GooglePlay.Name}
		});

		builder.AddProduct (kProductIDNonConsumable_5, UnityEngine.Purchasing.ProductType.NonConsumable, new UnityEngine.Purchasing.IDs {
			{kProductNameGooglePlayNonConsumable_5, UnityEngine.Purchasing.GooglePlay.Name}
		});

        // Initialization is asynchronous. The result arrives in OnInitialized or
        // OnInitializeFailed, and purchases requested before then only log a failure.
        UnityEngine.Purchasing.UnityPurchasing.Initialize (this, builder);
    }

	/// <summary>
	/// Call this only after OnInitialized has run, because m_StoreController is null until then.
	/// The price fields stay empty strings until this runs.
	/// </summary>
	public void OsveziCene()
	{
		kProductIDNonConsumable_localPrice_1 = m_StoreController.products.WithID(kProductIDNonConsumable_1).metadata.localizedPriceString;
		kProductIDNonConsumable_localPrice_2 = m_StoreController.products.WithID(kProductIDNonConsumable_2).metadata.localizedPriceString;
		kProductIDNonConsumable_localPrice_3 = m_StoreController.products.WithID(kProductIDNonConsumable_3).metadata.localizedPriceString;
		kProductIDNonConsumable_localPrice_4 = m_StoreController.products.WithID(kProductIDNonConsumable_4).metadata.localizedPriceString;
		kProductIDNonConsumable_localPrice_5 = m_StoreController.products.WithID(kProductIDNonConsumable_5).metadata.localizedPriceString;
	}

	private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
    }

	/// <summary>
	/// adsUnity reaches these wrappers through SendMessage by method name on the object named Ads,
	/// so renaming them breaks those calls.
	/// </summary>
	public void BuyNonConsumable_1()
    {
        // Buy the product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(kProductIDNonConsumable_1);
    }

	public void BuyNonConsumable_2()
	{
		BuyProductID(kProductIDNonConsumable_2);
	}

	public void BuyNonConsumable_3()
	{
		BuyProductID(kProductIDNonConsumable_3);
	}

	public void BuyNonConsumable_4()
	{
		BuyProductID(kProductIDNonConsumable_4);
	}

	public void BuyNonConsumable_5()
	{
		BuyProductID(kProductIDNonConsumable_5);
	}

    void BuyProductID(string productId)
    {
        // Every exception is logged and swallowed here, so a button press never passes an error
        // back to its caller.
        try
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
                UnityEngine.Purchasing.Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e)
        {
            // ... report any unexpected failure while purchasing.
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<UnityEngine.Purchasing.IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // ... we are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  
    // --- Các trình xử lý dành cho Unity Purchasing để gọi
    //  

	public void OnInitialized (UnityEngine.Purchasing.IStoreController controller, UnityEngine.Purchasing.IExtensionProvider extensions) 
	{
        Debug.Log("OnInitialized: PASS");

        // Purchasing has succeeded initializing. Collect our Purchasing references.
		m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
	}

	public void OnInitializeFailed (UnityEngine.Purchasing.InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

	/// <summary>
	/// Matching is ordinal and uses the general IDs art_1 to art_5, not the Google Play IDs.
	/// </summary>
	public UnityEngine.Purchasing.PurchaseProcessingResult ProcessPurchase (UnityEngine.Purchasing.PurchaseEventArgs args) 
	{
        // A consumable product has been purchased by this user.
		if (String.Equals (args.purchasedProduct.definition.id, kProductIDNonConsumable_1, StringComparison.Ordinal)) 
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            // Coins credited per pack: art_1 gives 1000, art_2 gives 12000, art_3 gives 35000 and
            // art_4 gives 99000.
            Managers.Coin.AddCoins(1000);
		} 
        // Or ... another coin pack has been purchased by this user.
		else if (String.Equals (args.purchasedProduct.definition.id, kProductIDNonConsumable_2, StringComparison.Ordinal)) 
		{
			Managers.Coin.AddCoins(12000);
		} 
        else if (String.Equals (args.purchasedProduct.definition.id, kProductIDNonConsumable_3, StringComparison.Ordinal)) 
		{
			Managers.Coin.AddCoins(35000);
		} 
		else if (String.Equals (args.purchasedProduct.definition.id, kProductIDNonConsumable_4, StringComparison.Ordinal)) 
		{
			Managers.Coin.AddCoins(99000);
		} 
		else if (String.Equals (args.purchasedProduct.definition.id, kProductIDNonConsumable_5, StringComparison.Ordinal)) 
		{
			// Sets both the stored flag, which adsUnity rereads before each interstitial, and the
			// static copy. A restore on an Apple device that replays art_5 arrives here and sets
			// them again.
			PlayerPrefs.SetInt("no_ads", 1);
			adsUnity.No_ads = 1;
		}
        // Or ... an unknown product has been purchased by this user. Fill in additional products here....
        else 
        {
            // Unrecognized products are still returned as Complete below, so the store does not
            // deliver them again.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return UnityEngine.Purchasing.PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// This logs the store-specific ID, for example talking_001_id_1 for art_1, not the general ID.
	/// </summary>
	public void OnPurchaseFailed (UnityEngine.Purchasing.Product product, UnityEngine.Purchasing.PurchaseFailureReason failureReason) 
	{
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
