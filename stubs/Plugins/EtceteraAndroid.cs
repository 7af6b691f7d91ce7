// Stand-in for Prime31 Etcetera for Android: alerts, prompts, the progress dialog, the email composer, the review prompt and the web view are NativeDialogs answering through EtceteraAndroidManager/EtceteraManager; Urban Airship push gives a device id once enabled.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
    private static NativeDialog progressDialog;
    private static string apid;

    public static void showAlert(string title, string message, string positiveButton)
    {
        Debug.Log("Etcetera: showAlert " + title + ": " + message);
        Show(title, message, (button, text) => EtceteraAndroidManager.PostAlertButtonClicked(button), positiveButton);
    }

    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        Debug.Log("Etcetera: showAlert " + title + ": " + message);
        Show(title, message, (button, text) => EtceteraAndroidManager.PostAlertButtonClicked(button), positiveButton, negativeButton);
    }

    /// <summary>
    /// The positive button hands on the field's text, the negative one cancels.
    /// </summary>
    public static void showAlertPrompt(string title, string message, string promptHintText, string promptText, string positiveButton, string negativeButton)
    {
        Debug.Log("Etcetera: showAlertPrompt " + title);
        NativeDialog prompt = Show(title, message, (button, text) =>
        {
            if (button == positiveButton)
            {
                EtceteraAndroidManager.PostPromptFinishedWithText(text);
            }
            else
            {
                EtceteraAndroidManager.PostPromptCancelled();
            }
        }, positiveButton, negativeButton);
        prompt.HasTextField = true;
        prompt.Text = promptText;
    }

    /// <summary>
    /// The button pressed ("Sent" or "Cancelled") is the composer's result.
    /// </summary>
    public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
    {
        Debug.Log("Etcetera: showEmailComposer " + subject);
        Show(subject, text, (button, field) => EtceteraManager.PostMailComposerFinished(button), "Sent", "Cancelled");
    }

    /// <summary>
    /// One progress dialog at a time, without buttons: only hideProgressDialog closes it.
    /// </summary>
    public static void showProgressDialog(string title, string message)
    {
        Debug.Log("Etcetera: showProgressDialog " + message);
        EngineHost.Dialogs.Remove(progressDialog);
        progressDialog = Show(title, message, null);
    }

    public static void hideProgressDialog()
    {
        Debug.Log("Etcetera: hideProgressDialog");
        EngineHost.Dialogs.Remove(progressDialog);
        progressDialog = null;
    }

    public static void askForReviewNow(string title, string message, string appPackageName, bool isAmazonAppStore)
    {
        Debug.Log("Etcetera: askForReviewNow " + appPackageName);
        Show(title, message, (button, text) =>
        {
            if (button == "Rate it now")
            {
                EtceteraAndroidManager.PostAskForReviewWillOpenMarket();
                Application.OpenURL("market://details?id=" + appPackageName);
            }
            else if (button == "Remind me later")
            {
                EtceteraAndroidManager.PostAskForReviewRemindMeLater();
            }
            else
            {
                EtceteraAndroidManager.PostAskForReviewDontAskAgain();
            }
        }, "Rate it now", "Remind me later", "Don't ask again");
    }

    public static void showWebView(string url)
    {
        Debug.Log("Etcetera: showWebView " + url);
        Show(url, string.Empty, null, "Close");
    }

    /// <summary>
    /// Null until push is enabled; then the id this device was registered under.
    /// </summary>
    public static string urbanAirshipGetAPID()
    {
        Debug.Log("Etcetera: urbanAirshipGetAPID " + apid);
        return apid;
    }

    public static void urbanAirshipEnablePush()
    {
        Debug.Log("Etcetera: urbanAirshipEnablePush");
        if (apid == null)
        {
            apid = Guid.NewGuid().ToString();
        }
    }

    private static NativeDialog Show(string title, string message, Action<string, string> onButton, params string[] buttons)
    {
        NativeDialog dialog = new NativeDialog { Title = title, Message = message, Buttons = buttons, OnButton = onButton ?? ((button, text) => { }) };
        EngineHost.ShowDialog(dialog);
        return dialog;
    }
}
