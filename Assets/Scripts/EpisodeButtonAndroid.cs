/*
 * Drives one episode's buy/play button on Android through a small state machine that reacts to
 * frame updates, clicks and in-app billing callbacks. Init enters InitBillingState, which either
 * jumps to Play when the save data already marks the content as bought, or starts billing and
 * polls until the billing-supported callback fills isBillingSupported. InitState then picks
 * Disabled, Play, WifiUnavailable, CantMakePayment or Buy. A click is only recorded when it
 * happens and is handled in the next Update, after the current state's own Update. Billing
 * callbacks are subscribed in Start, dropped in OnDisable, and filtered or remapped by product id
 * before they reach the current state.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Every state reads the label and enabled flag through GetComponent&lt;Button&gt;(), so a Button
/// on the same object is required.
/// </summary>
[RequireComponent(typeof(Button))]
public class EpisodeButtonAndroid : MonoBehaviour, EpisodeButton {

	/// <summary>
	/// Extra buttons that are enabled and disabled together with the main one; nothing in this
	/// class adds to the list, it is reached through the buttons property.
	/// </summary>
	private List<Button> _buttons = new List<Button>();

	private bool instantiatedFromCode = true; //so it doesn't call Init() when it shouldn't.
	/// <summary>
	/// Set by OnButtonClicked and cleared in Update, so several clicks within one frame are handled
	/// as a single click.
	/// </summary>
	private bool buttonClicked=false;
	/// <summary>
	/// Null means billing support is not known yet; InitBillingState waits for any non-null value,
	/// and CantMakePayment waits for true.
	/// </summary>
	private bool? isBillingSupported;

	/// <summary>
	/// Callbacks carrying one of these ids are forwarded to the state with this button's own
	/// product id, so a test purchase moves the button as if the real content had been bought.
	/// </summary>
	private HashSet<string> testProductIds = new HashSet<string> {
		TestProducts.Purchased,
		TestProducts.Canceled,
		TestProducts.Refunded,
		TestProducts.ItemUnavailable
	};

	class TestProducts {
		public const string Purchased		= "android.test.purchased";
		public const string Refunded		= "android.test.refunded";
		public const string Canceled		= "android.test.canceled";
		public const string ItemUnavailable = "android.test.item_unavailable";		
	}
	
	/// <summary>
	/// Must be set before Init, since AlreadyPurchased and every state read SaveGameIndex or
	/// ProductIdentifier from it.
	/// </summary>
	public EpisodesManager.GameContent gamecontent{private get; set;}
	public List<Button> buttons{ get{ return _buttons; } }

	/// <summary>
	/// Buy calls this every frame while the content counts as purchased, with no null check, so it
	/// has to be set before the button can reach Buy.
	/// </summary>
	public System.Action reloadDelegate{ get; set; }

	/// <summary>
	/// States hold no reference to the button, so each method receives it; ChangeState calls
	/// LeaveState on the old state before EnterState on the new one.
	/// </summary>
	public interface State{
		void EnterState( EpisodeButtonAndroid eb );
		void LeaveState( EpisodeButtonAndroid eb );
		void Update( EpisodeButtonAndroid eb );
		void OnButtonClicked( EpisodeButtonAndroid eb );
		void billingSupportedEvent( EpisodeButtonAndroid eb, bool isSupported );
		void purchaseSignatureVerifiedEvent( EpisodeButtonAndroid eb, string signedData, string signature );
		void purchaseSucceededEvent( EpisodeButtonAndroid eb, string productId );
		void purchaseCancelledEvent( EpisodeButtonAndroid eb, string productId );
		void purchaseRefundedEvent( EpisodeButtonAndroid eb, string productId );
		void purchaseFailedEvent( EpisodeButtonAndroid eb, string productId );
		void transactionsRestoredEvent( EpisodeButtonAndroid eb );
		void transactionRestoreFailedEvent( EpisodeButtonAndroid eb, string error );
	}
	
	/// <summary>
	/// Starting with the no-op state makes Update and billing callbacks harmless before Init is
	/// called.
	/// </summary>
	State mCurrentState = new NullState();
	/// <summary>
	/// Every method is a no-op, so a derived state overrides only the events it cares about and
	/// silently ignores the rest.
	/// </summary>
	class NullState : State{
		public virtual void EnterState( EpisodeButtonAndroid eb ) {}
		public virtual void LeaveState( EpisodeButtonAndroid eb ) {}
		public virtual void Update( EpisodeButtonAndroid eb ) {}
		public virtual void OnButtonClicked( EpisodeButtonAndroid eb ) {}
		
		public virtual void billingSupportedEvent( EpisodeButtonAndroid eb, bool isSupported ) {}
		public virtual void purchaseSignatureVerifiedEvent( EpisodeButtonAndroid eb, string signedData, string signature ) {}
		public virtual void purchaseSucceededEvent( EpisodeButtonAndroid eb, string productId ) {}
		public virtual void purchaseCancelledEvent( EpisodeButtonAndroid eb, string productId ) {}
		public virtual void purchaseRefundedEvent( EpisodeButtonAndroid eb, string productId ) {}
		public virtual void purchaseFailedEvent( EpisodeButtonAndroid eb, string productId ) {}
		public virtual void transactionsRestoredEvent( EpisodeButtonAndroid eb ) {}
		public virtual void transactionRestoreFailedEvent( EpisodeButtonAndroid eb, string error ) {}
	}
	
	
	class InitBillingState : NullState{
		readonly string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		
		public override void EnterState( EpisodeButtonAndroid eb ){
			// Content that is already bought goes straight to Play without starting billing;
			// otherwise the buy label is shown and the extra buttons stay disabled while billing
			// starts.
			if(!eb.AlreadyPurchased()) {
				eb.GetComponent<Button>().textLabel.textFromLocal = true;
				// Index 0 gets the base buy label and index 1 the DLC label; for index 2 or higher
				// the label keeps its previous text.
				if (eb.gamecontent.SaveGameIndex == 0)
					eb.GetComponent<Button>().textLabel.Text = "BUY_IT_NOW";
				else if (eb.gamecontent.SaveGameIndex == 1)
					eb.GetComponent<Button>().textLabel.Text = "BUY_IT_NOW_DLC1";
	
				foreach (Button b in eb.buttons)
					b.SetEnabled(false);
			
				IABAndroid.init (publicKey);
			} else eb.ChangeState(new Play());
		}
		
		public override void LeaveState( EpisodeButtonAndroid eb){
			
		}		
		
		/// <summary>
		/// Polled every frame; either answer advances to InitState. In the editor Init has already
		/// set true, so the first Update moves on.
		/// </summary>
		public override void Update( EpisodeButtonAndroid eb){
			if (eb.isBillingSupported != null)
				eb.ChangeState(new InitState());	
		}
	}
	
	class InitState : NullState{

		public override void EnterState( EpisodeButtonAndroid eb ){
			eb.GetComponent<Button>().textLabel.textFromLocal = true;
			if (eb.gamecontent.SaveGameIndex == 0)
				eb.GetComponent<Button>().textLabel.Text = "BUY_IT_NOW";
			else if (eb.gamecontent.SaveGameIndex == 1)
				eb.GetComponent<Button>().textLabel.Text = "BUY_IT_NOW_DLC1";

			foreach (Button b in eb.buttons)
				b.SetEnabled(false);
				
			// Order matters: freemium DLC (index above 0 with isFreemium 1) is disabled even when
			// bought. Example: index 0, not bought, online, billing true gives Buy. Comparing
			// against false sends a still-null answer to Buy as well. The network and billing
			// checks are skipped in the editor.
			if (eb.gamecontent.SaveGameIndex > 0 && SaveGameGlobals.Instance.isFreemium == 1)
				eb.ChangeState(new DisabledState());
			else if( eb.AlreadyPurchased()) 
				eb.ChangeState( new Play() ); 
			else if(Application.internetReachability == NetworkReachability.NotReachable && !Application.isEditor) 
				eb.ChangeState( new WifiUnavailable() );
			else if(eb.isBillingSupported==false && !Application.isEditor) 
				eb.ChangeState( new CantMakePayment() );
			else 
				eb.ChangeState( new Buy() );
		}
		
		/// <summary>
		/// EnterState always changes state, so this runs at once and hides any activity view left
		/// from earlier.
		/// </summary>
		public override void LeaveState( EpisodeButtonAndroid eb){
			EtceteraWrapper.hideActivityView(); 
		}
		
	}
	
	// Play the latest available level
	class Play : NullState{
		public override void EnterState( EpisodeButtonAndroid eb ){
			foreach (Button b in eb.buttons)
				b.SetEnabled(true);

			eb.GetComponent<Button>().textLabel.textFromLocal = true;
			eb.GetComponent<Button>().textLabel.Text = "PLAY";
			eb.GetComponent<Button>().SetEnabled(true);
		}
		
		/// <summary>
		/// Selects this content, records its product id as the current episode and loads the world
		/// map.
		/// </summary>
		public override void OnButtonClicked( EpisodeButtonAndroid eb ){
			EpisodesManager.Instance.SelectContent(eb.gamecontent);
			ProgressManager.SetCurrentEpisode(eb.gamecontent.ProductIdentifier);
			LoadLevelHelper.LoadWorldMap();
		}
		
		/// <summary>
		/// A cancellation reported while in Play returns the button to Buy.
		/// </summary>
		public override void purchaseCancelledEvent( EpisodeButtonAndroid eb, string error ) {	eb.ChangeState(new Buy()); }
	}

	class CantMakePayment : NullState{
		/// <summary>
		/// The main button is disabled here while the extra buttons are enabled.
		/// </summary>
		public override void EnterState( EpisodeButtonAndroid eb){
			eb.GetComponent<Button>().SetEnabled(false);

			foreach (Button b in eb.buttons)
				b.SetEnabled(true);
		}
		
		/// <summary>
		/// Restarts the selection in InitState if billing is later reported as supported.
		/// </summary>
		public override void Update(EpisodeButtonAndroid eb){
			if (eb.isBillingSupported == true)
				eb.ChangeState(new InitState());	
		}
		
	}
	
	class WifiUnavailable : NullState{
		public override void EnterState(EpisodeButtonAndroid eb){
			// The button stays clickable so that a click can show the no-network alert.
			eb.GetComponent<Button>().SetEnabled(true);
			
			eb.GetComponent<Button>().textLabel.textFromLocal = true;
			if (eb.gamecontent.SaveGameIndex == 0)
				eb.GetComponent<Button>().textLabel.Text = "BUY_IT_NOW";
			else if (eb.gamecontent.SaveGameIndex == 1)
				eb.GetComponent<Button>().textLabel.Text = "BUY_IT_NOW_DLC1";

			foreach (Button b in eb.buttons)
				b.SetEnabled(true);
		}

		/// <summary>
		/// No override here changes state, so the button stays here until ChangeState or Init is
		/// called from outside this state.
		/// </summary>
		public override void Update(EpisodeButtonAndroid eb){
		}
		
		public override void OnButtonClicked(EpisodeButtonAndroid eb){			
			FlurryLibBinding.LogEvent("BUY_BUTTON_CLICKED_NO_NETWORK");
			MetricsManagerScript.Trigger(Metrics.Event.IAP_BUTTON_CLICKED_NO_NETWORK);	
			
			EtceteraWrapper.hideActivityView();
			EtceteraWrapper.showAlertWithTitleMessageAndButton(LocalizationManager.GetLocalizedText("NETWORK_UNAVAILABLE_TITLE").str, LocalizationManager.GetLocalizedText("NETWORK_UNAVAILABLE_BODY").str, LocalizationManager.GetLocalizedText("NETWORK_UNAVAILABLE_BUTTON").str);
		}
	}

	class Buy : NullState{
		public override void EnterState( EpisodeButtonAndroid eb){
			eb.GetComponent<Button>().textLabel.textFromLocal = true;
			if (eb.gamecontent.SaveGameIndex == 0)
				eb.GetComponent<Button>().textLabel.Text = "BUY_IT_NOW";
			else if (eb.gamecontent.SaveGameIndex == 1)
				eb.GetComponent<Button>().textLabel.Text = "BUY_IT_NOW_DLC1";
			
			eb.GetComponent<Button>().SetEnabled(true);

			foreach (Button b in eb.buttons)
				b.SetEnabled(true);
		}
		
		/// <summary>
		/// Logs the click to both analytics services before starting the purchase.
		/// </summary>
		public override void OnButtonClicked( EpisodeButtonAndroid eb ){			
			FlurryLibBinding.LogEvent("BUY_BUTTON_CLICKED");
			MetricsManagerScript.Trigger(Metrics.Event.IAP_BUTTON_CLICKED);	
			
			eb.ChangeState(new Purchasing());
		}	
		
		public override void Update(EpisodeButtonAndroid eb){
			// One can already login with a service (Game Center)or with an unbought game data so we skip the inapp auth
			if (eb.AlreadyPurchased()) 		eb.reloadDelegate();
		}
	}
	
	class Purchasing : NullState{
		public override void EnterState(EpisodeButtonAndroid eb){
			// In the editor the purchase is written straight to the save data; the success handler
			// called after it is empty, so the state is left through Update seeing the purchase.
			if (Application.isEditor) {
				SaveGameGlobals.Instance.DLCPurchased[eb.gamecontent.SaveGameIndex] = 1;
				SaveGameGlobals.Instance.Save();
				purchaseSucceededEvent(eb, eb.gamecontent.ProductIdentifier);
			}
			else {

				// With app purchases disabled, the fixed test id is bought instead; its callbacks
				// are remapped to this content's id by the component's handlers.
				if (!ConfigSwitcher.WIP.IsAppPurchaseDisabled) {
					IABAndroid.purchaseProduct (eb.gamecontent.ProductIdentifier);

				} else 			
					IABAndroid.purchaseProduct (TestProducts.Purchased);
			}
		}

		public override void purchaseFailedEvent( EpisodeButtonAndroid eb, string error ){
			eb.ChangeState(new Buy());
		}
		
		public override void purchaseCancelledEvent( EpisodeButtonAndroid eb, string error ){
			eb.ChangeState(new Buy());
		}
		
		/// <summary>
		/// Success does nothing here; leaving this state relies on Update noticing the purchase in
		/// the save data and calling reloadDelegate.
		/// </summary>
		public override void purchaseSucceededEvent( EpisodeButtonAndroid eb, string productIdentifier ){
		}
		
		public override void purchaseSignatureVerifiedEvent( EpisodeButtonAndroid eb, string signedData, string signature ){
		}
		
		public override void LeaveState( EpisodeButtonAndroid eb){
			EtceteraWrapper.hideActivityView(); 
		}
		
		/// <summary>
		/// Unlike Buy, this checks reloadDelegate for null before calling it.
		/// </summary>
		public override void Update( EpisodeButtonAndroid eb){
			// Sometime the purchaseSync happen before the app's initialization
			if (eb.AlreadyPurchased() && eb.reloadDelegate != null) eb.reloadDelegate();
		}
		
		/// <summary>
		/// A further click replaces this state with a fresh Purchasing, which sends the purchase
		/// request again.
		/// </summary>
		public override void OnButtonClicked( EpisodeButtonAndroid eb){
			eb.ChangeState(new Purchasing());
		}
	}
	class DisabledState : NullState{
		public override void EnterState(EpisodeButtonAndroid eb){
			eb.GetComponent<Button>().SetEnabled(false);
		}
		/// <summary>
		/// Re-enables the main button so the next state starts from an enabled button.
		/// </summary>
		public override void LeaveState(EpisodeButtonAndroid eb){
			eb.GetComponent<Button>().SetEnabled(true);
		}
	}
	
	
	bool AlreadyPurchased (){
		// A flag of 1 at this content's SaveGameIndex counts as bought; any other value does not.
		return SaveGameGlobals.Instance.DLCPurchased[gamecontent.SaveGameIndex] == 1;
	}


	private void Awake () {
		// Resets the state so nothing runs before Init.
		mCurrentState = new NullState();
	}

	private void Start() {
		// Each handler added here is removed in OnDisable.
		IABAndroidManager.billingSupportedEvent += billingSupportedEvent;
		IABAndroidManager.purchaseSignatureVerifiedEvent += purchaseSignatureVerifiedEvent;
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
		IABAndroidManager.purchaseRefundedEvent += purchaseRefundedEvent;
		IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;
		IABAndroidManager.transactionsRestoredEvent += transactionsRestoredEvent;
		IABAndroidManager.transactionRestoreFailedEvent += transactionRestoreFailedEvent;

	}

	// Called from the button on Game Data
	private void OnButtonInit(){ if (!instantiatedFromCode)  Init(); }
	
	public void Init() {
		// The editor gets no billing callback, so support is marked here to let InitBillingState
		// advance.
		if(Application.isEditor)
			isBillingSupported = true;

		ChangeState(new InitBillingState());
	}

	private void OnDisable() {
		IABAndroidManager.billingSupportedEvent -= billingSupportedEvent;
		IABAndroidManager.purchaseSignatureVerifiedEvent -= purchaseSignatureVerifiedEvent;
		IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
		IABAndroidManager.purchaseRefundedEvent -= purchaseRefundedEvent;
		IABAndroidManager.purchaseFailedEvent -= purchaseFailedEvent;
		IABAndroidManager.transactionsRestoredEvent -= transactionsRestoredEvent;
		IABAndroidManager.transactionRestoreFailedEvent -= transactionRestoreFailedEvent;
	}

	private void Update () {
		// The state's own Update runs first; if it changes state, a pending click goes to the new
		// state.
		mCurrentState.Update(this);
		if (buttonClicked) {
			mCurrentState.OnButtonClicked(this);
			buttonClicked = false;
		}
			
	}
	
	private void OnButtonClicked() {
		buttonClicked=true;
	}

	/// <summary>
	/// The new state is assigned before EnterState, so EnterState can itself call ChangeState;
	/// InitState to Buy is such a chain, and the nested call leaves the intermediate state.
	/// </summary>
	public void ChangeState (State newState ) {
		if (mCurrentState != null)
			mCurrentState.LeaveState(this);
		mCurrentState = newState;
		if (mCurrentState != null)
			mCurrentState.EnterState(this);
	}

	private void billingSupportedEvent(bool isSupported) {
		// Stored before forwarding so the polling states see the answer on their next Update.
		isBillingSupported = isSupported;
		mCurrentState.billingSupportedEvent(this, isSupported);
	}
	
	private void purchaseSignatureVerifiedEvent( string signedData, string signature ) {
		mCurrentState.purchaseSignatureVerifiedEvent(this, signedData, signature);
	}
	
	private void purchaseSucceededEvent( string productId ) {
		// The callback is forwarded unchanged only when it carries this button's product id.
		if (productId == gamecontent.ProductIdentifier) {
			mCurrentState.purchaseSucceededEvent(this, productId);
		}

		// When purchases are disabled and a test id succeeds, the object named after
		// PurchaseWatcher is told about this button's real id, then the state gets the real id
		// too.
		if (ConfigSwitcher.WIP.IsAppPurchaseDisabled && testProductIds.Contains(productId)) {

			GameObject.Find(typeof(PurchaseWatcher).ToString()).SendMessage("purchaseSucceededEvent", gamecontent.ProductIdentifier);

            mCurrentState.purchaseSucceededEvent(this, gamecontent.ProductIdentifier);
		}
	}

	private void purchaseCancelledEvent( string productId ) {
		if (productId == gamecontent.ProductIdentifier)
			mCurrentState.purchaseCancelledEvent(this, productId);

		// Unlike the success handler, test ids here are remapped whether or not app purchases are
		// disabled.
		if (testProductIds.Contains(productId))
			mCurrentState.purchaseCancelledEvent(this, gamecontent.ProductIdentifier);
	}
	
	private void purchaseRefundedEvent( string productId ) {   	
		if (productId == gamecontent.ProductIdentifier)
			mCurrentState.purchaseRefundedEvent(this, productId);

		if (testProductIds.Contains(productId))
			mCurrentState.purchaseRefundedEvent(this, gamecontent.ProductIdentifier);
	}
	
	private void purchaseFailedEvent( string productId ) {
		if (productId == gamecontent.ProductIdentifier)
			mCurrentState.purchaseFailedEvent(this, productId);

		if (testProductIds.Contains(productId))
			mCurrentState.purchaseFailedEvent(this, gamecontent.ProductIdentifier);
	}
	
	private void transactionsRestoredEvent() {
		// Restore callbacks are forwarded without filtering; no state in this class overrides
		// them, so they currently have no effect.
		mCurrentState.transactionsRestoredEvent(this);
	}
	
	private void transactionRestoreFailedEvent( string error ) {
		mCurrentState.transactionRestoreFailedEvent(this, error);
	}
}
