// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Newsletter
{
    public static Newsletter Instance;
    public static void Init(Newsletter.Locales locales) { throw new System.NotImplementedException(); }
    public void Subscribe() { throw new System.NotImplementedException(); }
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
