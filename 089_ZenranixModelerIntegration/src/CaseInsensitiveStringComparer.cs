/*
 * Compares strings for equality without regard to case, using an ordinal comparison, and hashes
 * the invariant upper-case form so strings that differ only in case get the same hash.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Zenranix.Modeler.Integration
{
    public class CaseInsensitiveStringComparer : EqualityComparer<string>
    {
        public override bool Equals(string x, string y)
        {
            return string.Equals(x, y, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode(string obj)
        {
            return obj.ToUpper(CultureInfo.InvariantCulture).GetHashCode();
        }
    }
}
