using UnityEngine;
using UnityEngine.Purchasing;
using System;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{
	public DeathMenu deathMenuRef;
    /// <summary>
    /// Static, so a connected store survives new Purchaser instances. Start only initializes again
    /// while the controller is still null.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	private System.DateTime myTime6Hours;


    // General product identifiers for the consumable products.
    // Use these handles in the code to reference which product to purchase.
    private static string tierOneDiamonds = "tierOneDiamonds";
    private static string tierTwoDiamonds = "tierTwoDiamonds";
    private static string tierThreeDiamonds = "tierThreeDiamonds";

    // Google Play Store-specific product identifiers.
    private static string tierOneDiamondsGooglePlay = "diamonds25";
	private static string tierTwoDiamondsGooglePlay = "diamonds100";
	private static string tierThreeDiamondsGooglePlay = "diamonds250";

    void Start()
    {
		myTime6Hours = System.DateTime.Now.AddSeconds(2);

        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
		builder.AddProduct(tierOneDiamonds, ProductType.Consumable, new IDs(){ { tierOneDiamondsGooglePlay, GooglePlay.Name },});
		builder.AddProduct(tierTwoDiamonds, ProductType.Consumable, new IDs(){ { tierTwoDiamondsGooglePlay, GooglePlay.Name },});
		builder.AddProduct(tierThreeDiamonds, ProductType.Consumable, new IDs(){ { tierThreeDiamondsGooglePlay, GooglePlay.Name },});

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    /// <summary>
    /// Both references are set together in OnInitialized, so before that callback this is always
    /// false.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }



    public void BuyTierOneDiamonds()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(tierOneDiamonds);
    }


	public void BuyTierTwoDiamonds ()
	{
		BuyProductID (tierTwoDiamonds);
	}

	public void BuyTierThreeDiamonds ()
	{
		BuyProductID (tierThreeDiamonds);
	}

	/// <summary>
	/// Does nothing if the store isn't initialized, the id is unknown, or the product isn't
	/// purchasable. Exceptions are swallowed, so the caller gets no signal either way.
	/// </summary>
	private void BuyProductID(string productId)
    {
        try
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
            }
        }
        catch (Exception)
        {
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// On failure both static references stay null, so a later Start on any Purchaser tries to
    /// initialize again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }


    /// <summary>
    /// Adds the tier's value from GameMananger and shows the success popup. Every purchase,
    /// including an unmatched id, returns Complete, so the store treats it as consumed and won't
    /// deliver it again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, tierOneDiamonds, StringComparison.Ordinal))
        {
            GameMananger.totalDiamonds += GameMananger.tierOneDiamondsValue;
            StartCoroutine(deathMenuRef.PurchaseSuccessPopup());
        }
        else if (String.Equals(args.purchasedProduct.definition.id, tierTwoDiamonds, StringComparison.Ordinal))
        {
            GameMananger.totalDiamonds += GameMananger.tierTwoDiamondsValue;
            StartCoroutine(deathMenuRef.PurchaseSuccessPopup());
        }
        else if (String.Equals(args.purchasedProduct.definition.id, tierThreeDiamonds, StringComparison.Ordinal))
        {
            GameMananger.totalDiamonds += GameMananger.tierThreeDiamondsValue;
            StartCoroutine(deathMenuRef.PurchaseSuccessPopup());
        }

        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
