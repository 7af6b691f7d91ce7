/*
 * Keeps the saved purchase flags in step with Android billing events for the whole session. Awake
 * subscribes to the billing manager events, Start initialises billing with publicKey, and the
 * billing-supported event asks for owned purchases to be restored. Each success, refund or
 * cancellation then sets the matching content's DLCPurchased slot and saves.
 */
using UnityEngine;

public class PurchaseWatcher : MonoBehaviour
{
	private readonly string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	
	public PurchaseWatcher()
	{
		
	}
	void Awake()
	{
		// The object is named after the class and survives scene loads, so its handlers stay
		// subscribed across scenes.
		gameObject.name = GetType().ToString();
		DontDestroyOnLoad( this );
		
		// Listen to all purchase-related events
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
		IABAndroidManager.purchaseRefundedEvent += purchaseRefundedEvent;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
		IABAndroidManager.billingSupportedEvent += billingSupportedEvent;
	}
	
	void Start()
	{
		// Initialisation runs in Start, after Awake has attached the handlers, so a
		// billing-supported event raised by it reaches this object.
		IABAndroid.init( publicKey );
	}
	
	void OnDestroy()
	{
		// Remove all event handlers
		IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		IABAndroidManager.purchaseRefundedEvent -= purchaseRefundedEvent;
		IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
		IABAndroidManager.billingSupportedEvent -= billingSupportedEvent;
	}
	
	/// <summary>
	/// Restores purchases whatever isSupported reports.
	/// </summary>
	private void billingSupportedEvent( bool isSupported )
	{
		// get managed purchases (durable and subscriptions)
		IABAndroid.restoreTransactions();
	}
	
	private void purchaseSucceededEvent( string productId )
	{
		changeProductStatus(productId, true);
    }
    
    private void purchaseRefundedEvent( string productId )
    {
        changeProductStatus(productId, false);
    }
    
    private void purchaseCancelledEvent( string productId )
    {
        changeProductStatus(productId, false);
    }
    
    /// <summary>
    /// Only the first content with a matching identifier is changed; an unknown identifier changes
    /// nothing and does not save. For example, a refund for the index-1 product writes 0 to slot 1.
    /// </summary>
    private void changeProductStatus(string productId, bool status)
    {
        foreach (EpisodesManager.GameContent content in EpisodesManager.Instance.ContentList)
        {
            if (content.ProductIdentifier == productId)
            {
                SaveGameGlobals.Instance.DLCPurchased[content.SaveGameIndex] = status ? 1 : 0;
                SaveGameGlobals.Instance.Save();
                return;
            }
        }
    }
}
