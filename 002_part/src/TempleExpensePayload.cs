// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TempleExpensePayload : ExpensePayload
{
    public TempleExpensePayload(Building temple, int gold, int stone) : base(gold, stone) { throw new System.NotImplementedException(); }
}
