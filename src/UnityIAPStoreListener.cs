using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP listener. After InitializePurchasing, the library calls OnInitialized or
/// OnInitializeFailed. After BuyProductID starts a purchase, it calls ProcessPurchase or
/// OnPurchaseFailed.
/// </summary>
public class UnityIAPStoreListener : IStoreListener
{
    public IStoreController m_Controller;

	// Extension Providers may be statefull, so stash it when we successfully init
	public IExtensionProvider m_StoreExtensionProvider;
	
	//Este atributo es usado para controlar error al crear el objeto
	public bool failedInitialization;

    /// <summary>
    /// This must be set before a purchase completes, because ProcessPurchase links whatever value
    /// is here rather than the product in the event args.
    /// </summary>
    public int idFactura;

	public static string kProductIDConsumable =   "consumable";
	public static string kProductIDNonConsumable = "nonconsumable";
	public static string kProductIDSubscription =  "subscription";

	public static string kProductIDEsp1 =  "esp1";
    public static string kProductIDEsp10 =  "esp10";
    public static string kProductIDEsp30 =  "esp30";
    public static string kProductIDEsp50 =  "esp50";
    public static string kProductIDMat1 =  "mat1";
    public static string kProductIDMat10 =  "mat10";
    public static string kProductIDMat30 =  "mat30";
    public static string kProductIDMat50 =  "mat50";
    public static string kProductIDCie1 =  "cie1";
    public static string kProductIDCie10 =  "cie10";
    public static string kProductIDCie30 =  "cie30";
    public static string kProductIDCie50 =  "cie50";
	public static string kProductIDEspMat1 =  "espmat1";
    public static string kProductIDEspMat10 =  "espmat10";
    public static string kProductIDEspMat30 =  "espmat30";
    public static string kProductIDEspMat50 =  "espmat50";
    public static string kProductIDEspCie1 =  "espcie1";
    public static string kProductIDEspCie10 =  "espcie10";
    public static string kProductIDEspCie30 =  "espcie30";
    public static string kProductIDEspCie50 =  "espcie50";
    public static string kProductIDMatCie1 =  "matcie1";
    public static string kProductIDMatCie10 =  "matcie10";
    public static string kProductIDMatCie30 =  "matcie30";
    public static string kProductIDMatCie50 =  "matcie50";
    public static string kProductIDMatEspCie1 =  "matespcie1";
    public static string kProductIDMatEspCie10 =  "matespcie10";
    public static string kProductIDMatEspCie30 =  "matespcie30";
    public static string kProductIDMatEspCie50 =  "matespcie40";
    
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Sent when connection to both Unity Purchasing and underlying platform store have been
        // established, providing the succesfully initialized controller suitable for making
        // purchases. At this point, the client may inspect the set of available products as
        // well as kick off and observe individual purchases.  
        // Also, failures that would normally occur in InitializePurchasing can occur during a
        // session post-initialization, to signal changes in product availablility or user logout.

        // Overall Purchasing system, configured with products for this application.
        m_Controller = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;

    	Debug.Log("Available items:");
    	// Only products the store reports as available are logged; unavailable ones are skipped
    	// silently.
    	foreach (var item in controller.products.all)
    	{
    		if (item.availableToPurchase)
    		{
	    		Debug.Log(string.Join(" - ",
	                new[]
	                {
	                    item.metadata.localizedTitle,
	                    item.metadata.localizedDescription,
	                    item.metadata.isoCurrencyCode,
	                    item.metadata.localizedPrice.ToString(),
	                    item.metadata.localizedPriceString
	                }));
	    	}
    	}
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));

        // A cancellation by the user shows nothing, while any other failure shows an alert that
        // sends the user back to the Home scene.
        if(failureReason != PurchaseFailureReason.UserCancelled){
            GameObject alert = Object.Instantiate(Resources.Load("Prefabs/Alerta")) as GameObject;
            alert.GetComponent<Alerta>().message.text = "Error al comprar el producto, intenta de nuevo.";
            alert.GetComponent<Alerta>().changeScene = true;
            alert.GetComponent<Alerta>().sceneToGo = "Home";
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
        // Every delivered purchase, including ones redelivered at launch, is linked to the current
        // idFactura, and this needs a HomeGeneral component on the main camera. Returning Complete
        // means the store will not deliver this purchase again on the next launch.
        Camera.main.GetComponent<HomeGeneral>().ligarCompraPaypal(idFactura);
        
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }
	
	public void OnInitializeFailed(InitializationFailureReason error)
	{
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);

        // This alert also sends the user to the Home scene, so a failed store setup leaves the
        // screen that started it.
        GameObject alert = Object.Instantiate(Resources.Load("Prefabs/Alerta")) as GameObject;
        alert.GetComponent<Alerta>().message.text = "Error al inicializar la tienda, intenta de nuevo.";
        alert.GetComponent<Alerta>().changeScene = true;
        alert.GetComponent<Alerta>().sceneToGo = "Home";

        // IsInitialized is false both while initialization is pending and after it has failed, and
        // this flag is what tells the two apart.
        failedInitialization = true;
	}

    public void BuyProductID(string productId)
	{
		// If Purchasing has been initialized ...
    	if (IsInitialized())
    	{
    		// ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
    		Product product = m_Controller.products.WithID(productId);

    		// If the look up found a product for this device's store and that product is ready to be sold ... 
    		if (product != null && product.availableToPurchase)
    		{
    			Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
    			m_Controller.InitiatePurchase(product); 
    		}
    		else
    		{
    			Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                // Unlike the failure callbacks, this alert does not set changeScene or sceneToGo.
                GameObject alert = Object.Instantiate(Resources.Load("Prefabs/Alerta")) as GameObject;
                alert.GetComponent<Alerta>().message.text = "Error al conectar con la tienda, intenta de nuevo.";
            }
		}
    	else
    	{
    		Debug.Log("BuyProductID FAIL. Not initialized.");
            GameObject alert = Object.Instantiate(Resources.Load("Prefabs/Alerta")) as GameObject;
            alert.GetComponent<Alerta>().message.text = "Error al conectar con la tienda, intenta de nuevo.";
        }
	}

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			// ... begin restoring purchases
			Debug.Log("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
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
			// We are not running on an Apple device. No work is necessary to restore purchases.
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	public void BuyNonConsumable()
	{
		// Buy the non-consumable product using its general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(kProductIDNonConsumable);
	}

	public void BuySubscription()
	{
		// Buy the subscription product using its the general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(kProductIDSubscription);
	}
	
	/// <summary>
	/// Both references are assigned only in OnInitialized, so this is false until the store
	/// connects and stays false after OnInitializeFailed.
	/// </summary>
	public bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_Controller != null && m_StoreExtensionProvider != null;
	}

    /// <summary>
    /// Calling this again after a successful connection does nothing.
    /// </summary>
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

        // Every product is registered as Consumable, so each can be bought repeatedly and is not
        // restored by the store. A product ID that is not added here makes WithID return no
        // product, and BuyProductID then shows the connection alert.
        builder.AddProduct(kProductIDEsp1, ProductType.Consumable);
		builder.AddProduct(kProductIDEsp10, ProductType.Consumable);
		builder.AddProduct(kProductIDEsp30, ProductType.Consumable);
        builder.AddProduct(kProductIDEsp50, ProductType.Consumable);
		builder.AddProduct(kProductIDMat1, ProductType.Consumable);
		builder.AddProduct(kProductIDMat10, ProductType.Consumable);
		builder.AddProduct(kProductIDMat30, ProductType.Consumable);
        builder.AddProduct(kProductIDMat50, ProductType.Consumable);
		builder.AddProduct(kProductIDCie1, ProductType.Consumable);
		builder.AddProduct(kProductIDCie10, ProductType.Consumable);
		builder.AddProduct(kProductIDCie30, ProductType.Consumable);
        builder.AddProduct(kProductIDCie50, ProductType.Consumable);
		builder.AddProduct(kProductIDEspMat1, ProductType.Consumable);
		builder.AddProduct(kProductIDEspMat10, ProductType.Consumable);
		builder.AddProduct(kProductIDEspMat30, ProductType.Consumable);
        builder.AddProduct(kProductIDEspMat50, ProductType.Consumable);
		builder.AddProduct(kProductIDEspCie1, ProductType.Consumable);
		builder.AddProduct(kProductIDEspCie10, ProductType.Consumable);
		builder.AddProduct(kProductIDEspCie30, ProductType.Consumable);
        builder.AddProduct(kProductIDEspCie50, ProductType.Consumable);
		builder.AddProduct(kProductIDMatCie1, ProductType.Consumable);
		builder.AddProduct(kProductIDMatCie10, ProductType.Consumable);
		builder.AddProduct(kProductIDMatCie30, ProductType.Consumable);
        builder.AddProduct(kProductIDMatCie50, ProductType.Consumable);
		builder.AddProduct(kProductIDMatEspCie1, ProductType.Consumable);
		builder.AddProduct(kProductIDMatEspCie10, ProductType.Consumable);
		builder.AddProduct(kProductIDMatEspCie30, ProductType.Consumable);
        builder.AddProduct(kProductIDMatEspCie50, ProductType.Consumable);

        // Initialization is asynchronous, and this object receives the outcome through
        // OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
	}
}
