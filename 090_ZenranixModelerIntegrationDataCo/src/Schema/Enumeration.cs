/*
 * Enumeration with a name, a full name and values. Values can be added only inside this assembly;
 * IEnumeration sees the same list read-only.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Zenranix.Modeler.Integration.DataContract.Schema;

public class Enumeration : IEnumeration
{
    private readonly Collection<string> values = [];

    public string Name { get; set; }
    public string FullName { get; set; }

    internal ICollection<string> Values => values;

    IReadOnlyCollection<string> IEnumeration.Values => values;
}
