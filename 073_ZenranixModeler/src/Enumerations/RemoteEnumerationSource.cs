/*
 * Declares abstract links from an enumeration and from its values to a remote source. Subclasses
 * supply the source document's identifier, the schema enumeration and the original name. Each link
 * is a document object owned by an Enumeration or an EnumerationValue, whose RemoteSource and
 * RemoteValue setters re-parent it.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using SchemaEnumeration = Zenranix.Modeler.Integration.DataContract.Schema.IEnumeration;

namespace Zenranix.Modeler.Enumerations;

[ModelClass("Enumerations", "RemoteEnumerationSource", SdkName = "Enumerations$RemoteEnumerationSource")]
public abstract class RemoteEnumerationSource : DocumentObject<Enumeration>
{
    protected RemoteEnumerationSource(Enumeration container) : base(container)
    {
    }

    public abstract INamedDocumentIdentifier DocumentId { get; }
    public abstract SchemaEnumeration SchemaEnumeration { get; }
    public abstract string OriginalName { get; }
}

/// <summary>
/// Declares no members of its own; it only ties a remote value to its owning EnumerationValue.
/// </summary>
[ModelClass("Enumerations", "RemoteEnumerationValue", SdkName = "Enumerations$RemoteEnumerationValue")]
public abstract class RemoteEnumerationValue : DocumentObject<EnumerationValue>
{
    protected RemoteEnumerationValue(EnumerationValue container) : base(container)
    {
    }
}
