/*
 * Finds a name absent from the set by appending _2, _3 and so on; for example, if "Order" is taken
 * the result is "Order_2". The set is not updated.
 */
namespace Zenranix.Modeler.Integration.DataContract;

using System.Collections.Generic;

internal static class NameUtil
{
    public static string UniqueName(string suggestion, HashSet<string> existing)
    {
        string name = suggestion;
        int index = 1;

        while (existing.Contains(name))
        {
            index++;
            name = $"{suggestion}_{index}";
        }

        return name;
    }
}
