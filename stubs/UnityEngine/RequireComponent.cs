// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { throw new System.NotImplementedException(); }
    }
}
