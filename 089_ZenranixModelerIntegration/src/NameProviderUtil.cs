/*
 * Derives a name from a prefix that matches none of the existing names, ignoring case.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public static class NameProviderUtil
    {
        public static string UniqueName(string prefix, List<string> existing)
        {
            var baseName = NameUtil.ReplaceInvalidChars(prefix, true);
            var name = baseName;
            var suffix = 1;
            // Suffixes start at 2. Example: a prefix that ReplaceInvalidChars leaves as "Order",
            // with existing names "order" and "Order_2", yields "Order_3".
            while (existing.Any(v => StringUtil.EqualsIgnoreCase(v, name)))
            {
                suffix++;
                name = string.Format("{0}_{1}", baseName, suffix);
            }

            return name;
        }
    }
}
