/*
 * Identifies an enumeration document by module identifier and name, both nullable and passed
 * unchanged to the named-document identifier base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using UsedImplicitlyAttribute = Zenranix.Common.UsedImplicitlyAttribute;

namespace Zenranix.Modeler.Enumerations;

[UINameAttribute("Enumeration")]
public class EnumerationIdentifier : NamedDocumentIdentifier<EnumerationIdentifier, IEnumeration>
{
    public EnumerationIdentifier(ModuleIdentifier? moduleIdentifier, string? enumerationName)
        : base(moduleIdentifier, enumerationName)
    {
    }
}
