/*
 * Compares eCOLOR_TYPE keys by plain equality and the enum's own hash code, for use as a
 * dictionary or set comparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cColorKeyComparer : IEqualityComparer<eCOLOR_TYPE>
{
    public cColorKeyComparer()
    {
    }

    bool IEqualityComparer<eCOLOR_TYPE>.Equals(eCOLOR_TYPE inA, eCOLOR_TYPE inB)
    {
        return inA == inB;
    }

    int IEqualityComparer<eCOLOR_TYPE>.GetHashCode(eCOLOR_TYPE inObj)
    {
        return inObj.GetHashCode();
    }
}
