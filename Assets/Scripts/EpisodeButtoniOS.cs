/*
 * Runs an in-app purchase button for one episode on iOS as a state machine. Each nested State
 * class sets the button's label and enabled flag, and decides which store callback or click moves
 * it to the next state. StoreKit events subscribed in Start arrive in the private handler methods,
 * which log them and forward them to the current state. Clicks are latched by OnButtonClicked and
 * handed to the state in the next Update. Init enters InitState, which routes to Play or
 * DisabledState. The purchase path runs Buy, then Purchasing, then ValidatingReceipt, which marks
 * the content as bought in the save data, saves it and calls reloadDelegate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Every state looks up the sibling Button with GetComponent, so the attribute keeps one attached
/// to the same object.
/// </summary>
[RequireComponent(typeof(Button))]
public class EpisodeButtoniOS : MonoBehaviour, EpisodeButton
{
    #region Properties
    ///<summary>
    /// The gamecontent this button is associated with.
    ///</summary>
    public EpisodesManager.GameContent gamecontent { private get; set; }
    ///<summary>
    /// The list of buttonss that will have their state updated when this button changes state.
    ///</summary>
    public List<Button> buttons{ get{return _buttons; }}
    ///<summary>
    /// Delegate to be called when the content has been purchased.
    ///</summary>
    public System.Action reloadDelegate { get; set; }

    private const bool validateReceipt = false;
    private bool buttonClicked = false;
    private List<Button> _buttons = new List<Button>();
    private bool instantiatedFromCode = true;
    /// <summary>
    /// Starts as NullState, which ignores every event, so nothing reacts until Init or another
    /// ChangeState call.
    /// </summary>
    private EpisodeButtoniOS.State mCurrentState = new NullState();
    /// <summary>
    /// Set by productListReceived to the store entry whose identifier matches gamecontent; it stays
    /// null until a list containing that identifier arrives.
    /// </summary>
    public StoreKitProduct Product { get; private set;}
    #endregion

    #region State
    /// <summary>
    /// The field is assigned before EnterState runs, so a state may call ChangeState from its own
    /// EnterState: the nested call leaves the new state and enters the next one, and that later
    /// state is the one kept. For example, InitState is entered and switches to Play, so
    /// InitState.LeaveState hides the activity view before Play.EnterState runs.
    /// </summary>
    public void ChangeState(State newState)
    {
        if(mCurrentState != null)
        {
            mCurrentState.LeaveState(this);
        }
        mCurrentState = newState;
        if(mCurrentState != null)
        {
            mCurrentState.EnterState(this);
        }
    }
    /// <summary>
    /// Has one method per StoreKit callback, plus the per-frame Update and the click;
    /// EpisodeButtoniOS forwards each of them to whichever state is current and passes itself as
    /// eb.
    /// </summary>
    public interface State
    {
        void EnterState(EpisodeButtoniOS eb);
        void LeaveState(EpisodeButtoniOS eb);
        void productListReceived(EpisodeButtoniOS eb, List<StoreKitProduct> productList);
        void receiptValidationSuccessful(EpisodeButtoniOS eb);
        void receiptValidationFailed(EpisodeButtoniOS eb, string error);
        void purchaseFailed(EpisodeButtoniOS eb, string error);
        void purchaseCancelled(EpisodeButtoniOS eb, string error);
        void purchaseSuccessful(EpisodeButtoniOS eb, string productIdentifier, string receipt, int quantity);
        void Update(EpisodeButtoniOS eb);
        void OnButtonClicked(EpisodeButtoniOS eb);
    }
    /// <summary>
    /// Every member is an empty virtual, so derived states override only the events they respond to
    /// and ignore the rest.
    /// </summary>
    class NullState : State
    {
        public virtual void EnterState(EpisodeButtoniOS eb) {}
        public virtual void LeaveState(EpisodeButtoniOS eb) {}
        public virtual void productListReceived(EpisodeButtoniOS eb, List<StoreKitProduct> productList) {}
        public virtual void receiptValidationSuccessful(EpisodeButtoniOS eb) {}
        public virtual void receiptValidationFailed(EpisodeButtoniOS eb, string error) {}
        public virtual void purchaseFailed(EpisodeButtoniOS eb, string error) {}
        public virtual void purchaseCancelled(EpisodeButtoniOS eb, string error) {}
        public virtual void purchaseSuccessful(EpisodeButtoniOS eb, string productIdentifier, string receipt, int quantity) {}
        public virtual void Update(EpisodeButtoniOS eb) {}
        public virtual void OnButtonClicked(EpisodeButtoniOS eb) {}
    }
    /// <summary>
    /// Disables this button on entry and enables it again on exit, whatever the next state is;
    /// every event and click is ignored in between.
    /// </summary>
    class DisabledState : NullState
    {
        public override void EnterState(EpisodeButtoniOS eb) 
        {
            eb.GetComponent<Button>().SetEnabled(false);
        }
        public override void LeaveState(EpisodeButtoniOS eb) 
        {
            eb.GetComponent<Button>().SetEnabled(true);
        }
        public override void productListReceived(EpisodeButtoniOS eb, List<StoreKitProduct> productList) {}
        public override void receiptValidationSuccessful(EpisodeButtoniOS eb) {}
        public override void receiptValidationFailed(EpisodeButtoniOS eb, string error) {}
        public override void purchaseFailed(EpisodeButtoniOS eb, string error) {}
        public override void purchaseCancelled(EpisodeButtoniOS eb, string error) {}
        public override void purchaseSuccessful(EpisodeButtoniOS eb, string productIdentifier, string receipt, int quantity) {}
        public override void Update(EpisodeButtoniOS eb) {}
        public override void OnButtonClicked(EpisodeButtoniOS eb) {}
    }
     class Buy : NullState
     {
         public override void EnterState(EpisodeButtoniOS eb) 
         {
             eb.GetComponent<Button>().textLabel.textFromLocal = true;
            // Indices 0 and 1 each get their own purchase label; any other index keeps whatever
            // text the label already had.
            if(eb.gamecontent.SaveGameIndex == 0)
            {
                eb.GetComponent<Button>().textLabel.Text = "BUY_IT_NOW";
            }

            else if(eb.gamecontent.SaveGameIndex == 1)
            {
                eb.GetComponent<Button>().textLabel.Text = "BUY_IT_NOW_DLC1";
            }
             eb.GetComponent<Button>().SetEnabled(true);
             foreach(Button b in eb.buttons)
             {
                 b.SetEnabled(true);
             }
         }
         public override void OnButtonClicked(EpisodeButtoniOS eb)
         {
             FlurryLibBinding.LogEvent("BUY_BUTTON_CLICKED");
             MetricsManagerScript.Trigger(Metrics.Event.BUY_EPISODE_CLICKED);
             // The state switches to Purchasing before the purchase request, so any callback for
             // this request finds Purchasing current. In the editor, Purchasing passes straight on
             // to ValidatingReceipt during this call.
             eb.ChangeState(new Purchasing());
			 StoreKitBinding.purchaseProduct(eb.gamecontent.ProductIdentifier, 1);
         }

     }
     class Purchasing : NullState
     {
         public override void EnterState(EpisodeButtoniOS eb) 
         {
             eb.GetComponent<Button>().SetEnabled(false);
             foreach(Button b in eb.buttons)
             {
                 b.SetEnabled(false);
             }
             // In the editor the flow jumps to ValidatingReceipt, which records the purchase at
             // once.
             if(Application.isEditor)
             {
                eb.ChangeState(new ValidatingReceipt());
             }
         }
         /// <summary>
         /// A failed or cancelled purchase re-enables the linked buttons and returns to Buy, which
         /// enables this button and shows the purchase label again.
         /// </summary>
         public override void purchaseFailed(EpisodeButtoniOS eb, string error)
         {
            foreach(Button b in eb.buttons)
             {
                 b.SetEnabled(true);
             }
             eb.ChangeState(new Buy());
         }
         public override void purchaseCancelled(EpisodeButtoniOS eb, string error)
         {
             foreach(Button b in eb.buttons)
             {
                 b.SetEnabled(true);
             }
                eb.ChangeState(new Buy());
         }
         /// <summary>
         /// Any success reported while purchasing moves on to ValidatingReceipt; the identifier,
         /// receipt and quantity are only logged by the caller.
         /// </summary>
         public override void purchaseSuccessful(EpisodeButtoniOS eb, string productIdentifier, string receipt, int quantity)
         {
             eb.ChangeState(new ValidatingReceipt());
         }
     }
     class ValidatingReceipt : NullState
     {
         public override void EnterState(EpisodeButtoniOS eb)
         {

            eb.GetComponent<Button>().SetEnabled(false);
            // Calls the success handler directly, so the purchase is recorded as soon as this
            // state is entered. This button stays disabled, because success does not change the
            // state.
            receiptValidationSuccessful(eb);
         }
         /// <summary>
         /// Whenever this state is left, the activity view is hidden and the linked buttons are
         /// enabled again.
         /// </summary>
         public override void LeaveState(EpisodeButtoniOS eb)
         {
             EtceteraWrapper.hideActivityView();
             foreach(Button b in eb.buttons)
             {
                 b.SetEnabled(true);
             }
         }
         public override void receiptValidationSuccessful(EpisodeButtoniOS eb)
         {
            // Marks the content's slot as bought and saves before calling reloadDelegate, so the
            // stored flag is already set when the delegate runs. For example, with SaveGameIndex
            // 1, slot 1 of DLCPurchased becomes 1.
            SaveGameGlobals.Instance.DLCPurchased[eb.gamecontent.SaveGameIndex] = 1;
            SaveGameGlobals.Instance.Save();
            if(eb.reloadDelegate != null)
            {
                eb.reloadDelegate();
            }
         }

        public override void receiptValidationFailed(EpisodeButtoniOS eb, string error)
        {
            eb.ChangeState(new Buy());
        }
     }

     class Play : NullState
     {
         public override void EnterState(EpisodeButtoniOS eb) 
         {
             foreach(Button b in eb.buttons)
             {
                 b.SetEnabled(true);
             }
             eb.GetComponent<Button>().textLabel.textFromLocal = true;
             eb.GetComponent<Button>().textLabel.Text = "PLAY";
             eb.GetComponent<Button>().SetEnabled(true);
         }

         public override void OnButtonClicked(EpisodeButtoniOS eb)
         {
            // The content is selected and the current episode is set from its product identifier
            // before the world map load starts.
            EpisodesManager.Instance.SelectContent(eb.gamecontent);
            ProgressManager.SetCurrentEpisode(eb.gamecontent.ProductIdentifier);
            LoadLevelHelper.LoadWorldMap();
         }
     }
     class InitState : NullState
     {
        /// <summary>
        /// Checks the saved flag first and only then asks StoreKit for saved transactions. A
        /// matching transaction writes the flag back and saves, so later checks stop at the first
        /// test. Returns false when no transaction matches, including when the list is empty.
        /// </summary>
        static bool AlreadyPurchased(EpisodeButtoniOS eb)
        {
            //If already marked as purchased, return true;
            if(SaveGameGlobals.Instance.DLCPurchased[eb.gamecontent.SaveGameIndex] == 1)
            {
                return true;
            }
            //check if purchased in the past
            List<StoreKitTransaction> transactions = StoreKitBinding.getAllSavedTransactions();
            foreach (StoreKitTransaction transaction in transactions)
            {
                if(transaction.productIdentifier == eb.gamecontent.ProductIdentifier)
                {
                    SaveGameGlobals.Instance.DLCPurchased[eb.gamecontent.SaveGameIndex] = 1;
                    SaveGameGlobals.Instance.Save();
                    return true;
                }
            }
            return false;
        }
         public override void EnterState(EpisodeButtoniOS eb) 
         {
             eb.GetComponent<Button>().textLabel.textFromLocal = true;
			 
			 if(eb.gamecontent.SaveGameIndex == 0)
            {
                eb.GetComponent<Button>().textLabel.Text = "BUY_IT_NOW";
            }

            else if(eb.gamecontent.SaveGameIndex == 1)
            {
                eb.GetComponent<Button>().textLabel.Text = "BUY_IT_NOW_DLC1";
            }

             // Play enables the linked buttons again, while DisabledState leaves them disabled.
             foreach(Button b in eb.buttons)
             {
                 b.SetEnabled(false);
             }

            // Content past index 0 is disabled while the freemium flag is 1; everything else goes
            // straight to Play. For example, SaveGameIndex 1 with isFreemium 1 goes to
            // DisabledState, and SaveGameIndex 0 always goes to Play.
            if(eb.gamecontent.SaveGameIndex > 0 && SaveGameGlobals.Instance.isFreemium == 1)
            {
                eb.ChangeState(new DisabledState());
            }
            else
            {
                eb.ChangeState(new Play());
            }
         }
         public override void LeaveState(EpisodeButtoniOS eb)
         {
             // Hides the activity view whenever initialisation hands over to another state.
             EtceteraWrapper.hideActivityView();
             base.LeaveState(eb);
         }
         /// <summary>
         /// Goes to Buy if the received list contains this content's identifier, and to
         /// ProductUnavailable otherwise, which includes an empty list.
         /// </summary>
         public override void productListReceived(EpisodeButtoniOS eb, List<StoreKitProduct> productList)
         {
             foreach (StoreKitProduct product in productList)
             {
                 if(product.productIdentifier == eb.gamecontent.ProductIdentifier)
                 {
                     eb.ChangeState(new Buy());
                     return;
                 }
             }
             eb.ChangeState(new ProductUnavailable());
         }
     }
     class CantMakePayment : NullState
     {
         public override void EnterState(EpisodeButtoniOS eb) 
         {
             // This button stays disabled while the linked buttons are enabled.
             eb.GetComponent<Button>().SetEnabled(false);
             foreach(Button b in eb.buttons){b.SetEnabled(true);}
         }
         public override void Update(EpisodeButtoniOS eb)
         {
             // Polls StoreKit every frame and restarts from InitState once payments become
             // possible.
             if(StoreKitBinding.canMakePayments())
             {
                 eb.ChangeState(new InitState());
             }
         }
     }
     class WifiUnavailable : NullState
     {
         public override void EnterState(EpisodeButtoniOS eb) 
         {
             eb.GetComponent<Button>().SetEnabled(true);
             eb.GetComponent<Button>().textLabel.textFromLocal = true;

             if(eb.gamecontent.SaveGameIndex == 0)
             {
                 eb.GetComponent<Button>().textLabel.Text = "BUY_IT_NOW";
             }

             else if(eb.gamecontent.SaveGameIndex == 1)
             {
                 eb.GetComponent<Button>().textLabel.Text = "BUY_IT_NOW_DLC1";
             }
             foreach(Button b in eb.buttons){b.SetEnabled(true);}
         }
         public override void Update(EpisodeButtoniOS eb)
         {
         }
         /// <summary>
         /// A click in this state logs analytics events, hides any activity view and shows a
         /// localized alert; no purchase is started.
         /// </summary>
         public override void OnButtonClicked(EpisodeButtoniOS eb)
         {
             FlurryLibBinding.LogEvent("BUY_BUTTON_CLICKED_NO_NETWORK");
             MetricsManagerScript.Trigger(Metrics.Event.BUY_EPISODE_NO_NETWORK);
             EtceteraWrapper.hideActivityView();
             EtceteraWrapper.showAlertWithTitleMessageAndButton(
                 LocalizationManager.GetLocalizedText(("NETWORK_UNAVAILABLE_TITLE")).str,
                 LocalizationManager.GetLocalizedText(("NETWORK_UNAVAILABLE_BODY")).str,
                 LocalizationManager.GetLocalizedText(("NETWORK_UNAVAILABLE_BUTTON")).str);
         }
     }
     class ProductUnavailable : NullState
     {
         /// <summary>
         /// Enables the linked buttons and changes the label, but leaves this button's own enabled
         /// flag as the previous state set it.
         /// </summary>
         public override void EnterState(EpisodeButtoniOS eb) 
         {
             foreach(Button b in eb.buttons)
             {
                 b.SetEnabled(true);
             }
             eb.GetComponent<Button>().textLabel.textFromLocal = true;
             eb.GetComponent<Button>().textLabel.Text = "PRODUCTUNAVAILABLE";
         }
     }
    #endregion

    #region Class Methods
    void Awake()
    {
        // Resets to the do-nothing state, the same value the field initializer gives, so events
        // before Init are ignored.
        mCurrentState = new NullState();
    }
    // Use this for initialization
    void Start()
    {
        // The StoreKit events are static, so each button adds its own handlers here and removes
        // them in OnDisable; every subscribed button receives every store event and its current
        // state decides what to do.
        StoreKitManager.purchaseSuccessful += purchaseSuccessful;
        StoreKitManager.purchaseCancelled += purchaseCancelled;
        StoreKitManager.purchaseFailed += purchaseFailed;
        StoreKitManager.receiptValidationFailed += receiptValidationFailed;
        StoreKitManager.receiptValidationSuccessful += receiptValidationSuccessful;
        StoreKitManager.productListReceived += productListReceived;
    }
    void OnButtonInit()
    {
        // Init runs here only when instantiatedFromCode is false; otherwise Init must be called
        // from outside.
        if(!instantiatedFromCode)
        {
            Init();
        }
    }

    public void Init()
    {
        ChangeState(new InitState());
    }

    void OnDisable()
    {
        StoreKitManager.purchaseSuccessful -= purchaseSuccessful;
        StoreKitManager.purchaseCancelled -= purchaseCancelled;
        StoreKitManager.purchaseFailed -= purchaseFailed;
        StoreKitManager.receiptValidationFailed -= receiptValidationFailed;
        StoreKitManager.receiptValidationSuccessful -= receiptValidationSuccessful;
        StoreKitManager.productListReceived -= productListReceived;
    }
    void productListReceived(List<StoreKitProduct> productList)
    {
        Debug.Log("total productsReceived: " + productList.Count);
        // When several products share the identifier, the last one is kept in Product; the full
        // list is then forwarded to the state.
        foreach(StoreKitProduct product in productList)
        {
            if(product.productIdentifier == gamecontent.ProductIdentifier)
            {
                Product = product;
            }
        }
        mCurrentState.productListReceived(this, productList);
    }

    void receiptValidationSuccessful()
    {
        Debug.Log("receipt validation successful");
        mCurrentState.receiptValidationSuccessful(this);
    }

    void receiptValidationFailed(string error)
    {
        Debug.Log("receipt validation failed with error: " + error);
        mCurrentState.receiptValidationFailed(this, error);
    }

    void purchaseFailed(string error)
    {
        Debug.Log("purchase failed with error: " + error);
        mCurrentState.purchaseFailed(this, error);
    }

    void purchaseCancelled(string error)
    {
        Debug.Log("purchase cancelled with error: " + error);
        mCurrentState.purchaseCancelled(this, error);
    }
    void purchaseSuccessful(string productIdentifier, string receipt, int quantity)
    {
        Debug.Log("purchased product: " + productIdentifier + ", quantity: " + quantity);
        mCurrentState.purchaseSuccessful(this, productIdentifier, receipt, quantity);
    }
    void Update ()
    {
        mCurrentState.Update(this);
        // The latched click is handled after the state's Update and then cleared, so several
        // clicks in one frame are handled once. If Update changed the state, the click goes to the
        // new state.
        if(buttonClicked)
        {
            mCurrentState.OnButtonClicked(this);
            buttonClicked = false;
        }
    }
    void OnButtonClicked()
    {
        // Only sets a flag; the click is acted on in the next Update.
        buttonClicked = true;
    }
    #endregion

    public delegate void ReloadDelegate();
}
