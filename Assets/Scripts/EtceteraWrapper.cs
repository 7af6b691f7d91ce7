/*
 * Wraps the Etcetera Android plugin behind one static class. Its public methods pass alert,
 * prompt, mail, progress dialog, review and web view calls on to EtceteraAndroid, and its events
 * re-raise the plugin's callbacks. The static constructor hooks the plugin's events to private
 * handlers the first time any member of this class is used. Plugin callbacks raised before that
 * first use are not forwarded. Each handler raises its own event only when something has
 * subscribed to it.
 */
using UnityEngine;


public class EtceteraWrapper
{
	static EtceteraWrapper()
	{
		// forward all Etcetera flavored events
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent += OnAskForReviewWillOpenMarketEvent;
		EtceteraAndroidManager.askForReviewRemindMeLaterEvent += OnAskForReviewRemindMeLaterEvent;
		EtceteraAndroidManager.askForReviewDontAskAgainEvent += OnAskForReviewDontAskAgainEvent;
		EtceteraAndroidManager.promptFinishedWithTextEvent += OnPromptFinishedWithTextEvent;
		EtceteraAndroidManager.promptCancelledEvent += OnPromptCanceled;
		EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClickedEvent;
		// The mail result comes from EtceteraManager rather than EtceteraAndroidManager, but it is
		// forwarded the same way.
		EtceteraManager.mailComposerFinished += OnMailComposerFinished;
	}

	#region Events

	/// <summary>
	/// These are the events callers subscribe to. Subscribing touches the class, which runs the
	/// static constructor, so the plugin hooks are in place before any handler is needed.
	/// </summary>
	public static event System.Action<string> promptFinishedWithTextEvent;
	public static event System.Action promptCancelledEvent;
	public static event System.Action<string> alertButtonClickedEvent;
	public static event System.Action<string> mailComposerFinished;
	public static event System.Action askForReviewWillOpenMarketEvent;
	public static event System.Action askForReviewRemindMeLaterEvent;
	public static event System.Action askForReviewDontAskAgainEvent;


	static void OnAlertButtonClickedEvent( string textOfButton )
	{
		// A field-like event with no subscribers is null, so invoking it unchecked would throw;
		// every handler below uses the same guard.
		if( alertButtonClickedEvent != null )
			alertButtonClickedEvent( textOfButton );
	}


	static void OnPromptFinishedWithTextEvent( string text )
	{
		if( promptFinishedWithTextEvent != null )
			promptFinishedWithTextEvent( text );
	}


	static void OnPromptCanceled()
	{
		if( promptCancelledEvent != null )
			promptCancelledEvent();
	}


	static void OnMailComposerFinished( string text )
	{
		if( mailComposerFinished != null )
			mailComposerFinished( text );
	}
	
	
	static void OnAskForReviewWillOpenMarketEvent()
	{
		if( askForReviewWillOpenMarketEvent != null )
			askForReviewWillOpenMarketEvent();
	}


	static void OnAskForReviewRemindMeLaterEvent()
	{
		if( askForReviewRemindMeLaterEvent != null )
			askForReviewRemindMeLaterEvent();
	}


	static void OnAskForReviewDontAskAgainEvent()
	{
		if( askForReviewDontAskAgainEvent != null )
			askForReviewDontAskAgainEvent();
	}

	#endregion

	public static void showAlertWithTitleMessageAndButton( string title, string message, string buttonTitle )
	{
		EtceteraAndroid.showAlert( title, message, buttonTitle );
	}


	public static void showMailComposer( string toAddress, string subject, string body, bool isHTML )
	{
		EtceteraAndroid.showEmailComposer(toAddress, subject, body, isHTML);
	}

	
	public static bool isEmailAvailable()
	{
		return true;
	}
	
	
	/// <summary>
	/// Nothing is shown unless showOnAndroid is true. The dialog gets an empty title and the given
	/// text as its message.
	/// </summary>
	public static void showActivityView( string text, bool showOnAndroid = false )
	{
		if( showOnAndroid )
			EtceteraAndroid.showProgressDialog( string.Empty, text );
	}
	
	
	/// <summary>
	/// The hide call is made without checking showOnAndroid, even if nothing was shown.
	/// </summary>
	public static void hideActivityView()
	{
		EtceteraAndroid.hideProgressDialog();
	}
	
	
	public static void showField( string title, string message, string promptHint, string promptText, string positiveButton, string negativeButton )
	{
		EtceteraAndroid.showAlertPrompt(title, message, promptHint, promptText, positiveButton, negativeButton);
	}


	public static void showAlert( string title, string message, string positiveButton )
	{
		EtceteraAndroid.showAlert( title, message, positiveButton );
	}


	public static void showAlert( string title, string message, string positiveButton, string negativeButton )
	{
		EtceteraAndroid.showAlert( title, message, positiveButton, negativeButton );
	}


	/// <summary>
	/// Only the title, message and package name reach the plugin, followed by a fixed false.
	/// </summary>
	public static void askForReviewNow( string title, string message, string appPackageName, string iTuneURL )
	{
		EtceteraAndroid.askForReviewNow( title, message, appPackageName, false );
	}

	public static void showWebView( string url )
	{
		EtceteraAndroid.showWebView(url);
	}
}
