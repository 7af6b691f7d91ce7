// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EtceteraAndroid
{
    public static void showAlert(string title, string message, string positiveButton) { throw new System.NotImplementedException(); }
    public static void showAlert(string title, string message, string positiveButton, string negativeButton) { throw new System.NotImplementedException(); }
    public static void showAlertPrompt(string title, string message, string promptHintText, string promptText, string positiveButton, string negativeButton) { throw new System.NotImplementedException(); }
    public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML) { throw new System.NotImplementedException(); }
    public static void showProgressDialog(string title, string message) { throw new System.NotImplementedException(); }
    public static void hideProgressDialog() { throw new System.NotImplementedException(); }
    public static void askForReviewNow(string title, string message, string appPackageName, bool isAmazonAppStore) { throw new System.NotImplementedException(); }
    public static void showWebView(string url) { throw new System.NotImplementedException(); }
    public static string urbanAirshipGetAPID() { throw new System.NotImplementedException(); }
    public static void urbanAirshipEnablePush() { throw new System.NotImplementedException(); }
}
