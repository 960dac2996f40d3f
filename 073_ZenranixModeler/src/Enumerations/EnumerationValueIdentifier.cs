/*
 * Identifies an enumeration value by its parent enumeration's identifier and the value name.
 * FromString parses stored text using module and enumeration identifiers as the parent levels.
 * Names are resolved against the parent's Values.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using UsedImplicitlyAttribute = Zenranix.Common.UsedImplicitlyAttribute;

namespace Zenranix.Modeler.Enumerations;

[UINameAttribute("Enumeration value")]
public class EnumerationValueIdentifier : IdentifierWithParent<EnumerationValueIdentifier, IEnumerationValue, IEnumeration>
{
    public EnumerationValueIdentifier(Identifier<IEnumeration>? enumerationIdentifier, string? enumerationValueName)
        : base(enumerationIdentifier, enumerationValueName)
    {
    }

    [FromStorage]
    public static new EnumerationValueIdentifier? FromString(string? text)
    {
        return FromString<EnumerationValueIdentifier>(text, typeof(ModuleIdentifier), typeof(EnumerationIdentifier));
    }

    /// <summary>
    /// The scope for resolving a value name is the parent enumeration's Values list.
    /// </summary>
    protected override IEnumerable<IEnumerationValue> GetObjectsInSameScope(IEnumeration parent)
    {
        return parent.Values;
    }
}
