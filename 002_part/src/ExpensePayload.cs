// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExpensePayload : Payload
{
    public ExpensePayload(int gold, int stone) { throw new System.NotImplementedException(); }
    public int Gold;
}
