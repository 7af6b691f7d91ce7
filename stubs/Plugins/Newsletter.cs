// Stand-in for the publisher's BFG newsletter: Subscribe shows the SDK's email prompt (a NativeDialog) in the texts given to Init; a malformed address gets the invalid-email alert, a valid one is logged (nothing is sent).
using System.Text.RegularExpressions;
using UnityEngine;

public class Newsletter
{
    public static Newsletter Instance { get; private set; }

    private readonly Locales locales;

    private Newsletter(Locales locales)
    {
        this.locales = locales;
    }

    public static void Init(Locales locales)
    {
        Debug.Log("Newsletter: Init " + locales.SubscribeTitle);
        Instance = new Newsletter(locales);
    }

    public void Subscribe()
    {
        Debug.Log("Newsletter: Subscribe");
        EngineHost.ShowDialog(new NativeDialog
        {
            Title = locales.SubscribeTitle,
            Message = locales.SubscribeMessage,
            HasTextField = true,
            Buttons = new[] { locales.SubscribePositiveButton, locales.SubscribeNegativeButton },
            OnButton = (button, email) =>
            {
                if (button != locales.SubscribePositiveButton)
                {
                    Debug.Log("Newsletter: declined");
                }
                else if (Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
                {
                    Debug.Log("Newsletter: subscribed " + email);
                }
                else
                {
                    Debug.Log("Newsletter: invalid email " + email);
                    EngineHost.ShowDialog(new NativeDialog
                    {
                        Title = locales.InvalidEmailTitle,
                        Message = locales.InvalidEmailMessage,
                        Buttons = new[] { locales.InvalidEmailButtonTitle },
                        OnButton = (b, t) => { }
                    });
                }
            }
        });
    }

    public class Locales
    {
        public string SubscribeTitle;
        public string SubscribeMessage;
        public string SubscribePositiveButton;
        public string SubscribeNegativeButton;
        public string InvalidEmailTitle;
        public string InvalidEmailMessage;
        public string InvalidEmailButtonTitle;
    }
}
