// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BFGRatingBinding
{
    public static void UDIDPosting() { throw new System.NotImplementedException(); }
    public static void Init() { throw new System.NotImplementedException(); }
    public static void RateNowButton() { throw new System.NotImplementedException(); }
    public static void Immediate() { throw new System.NotImplementedException(); }
}
