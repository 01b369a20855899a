/*
 * Equality comparer for eUIKey using plain == and each value's own GetHashCode.
 */
using System.Collections.Generic;

public class cUIKeyComparer : IEqualityComparer<eUIKey>
{
    bool IEqualityComparer<eUIKey>.Equals(eUIKey inA, eUIKey inB)
    {
        return inA == inB;
    }

    int IEqualityComparer<eUIKey>.GetHashCode(eUIKey inObj)
    {
        return inObj.GetHashCode();
    }
}
