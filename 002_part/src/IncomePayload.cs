// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IncomePayload : Payload
{
    public IncomePayload(int gold, int stone) { throw new System.NotImplementedException(); }
    public int Gold;
}
