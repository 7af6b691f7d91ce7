// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class iOSIconsBinding
{
    public static bool MustShowNewsletterSubscriptionButton() { throw new System.NotImplementedException(); }
}
