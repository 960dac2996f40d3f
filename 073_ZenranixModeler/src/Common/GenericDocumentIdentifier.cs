namespace Zenranix.Modeler.Common;

using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

/// <summary>
///     An identifier for an <see cref="INamedDocument" />.<br />
///     Can only be used in the same <see cref="IDocumentProvider" />.
/// </summary>
public class GenericDocumentIdentifier : IdentifierWithParent<GenericDocumentIdentifier, INamedDocument, IModule>
{
    private readonly Type documentType;

    internal GenericDocumentIdentifier(Type documentType, ModuleIdentifier parentId, string name) : base(parentId, name)
    {
        this.documentType = documentType;
    }

    public override Type ResolvedType => this.documentType;

    /// <summary>
    /// Exact type match, so documents of a subclass of the stored type are not candidates for the
    /// name lookup.
    /// </summary>
    protected override IEnumerable<INamedDocument> GetObjectsInSameScope(IModule parent)
    {
        return parent.GetDocuments().Where(d => d.GetType() == this.documentType);
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <returns>
    /// true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
    /// </returns>
    /// <param name="obj">An object to compare with this object.</param>
    public override bool Equals(object? obj)
    {
        // Two identifiers with the same module and name but different document types are not
        // equal.
        return obj is GenericDocumentIdentifier item && item.documentType == this.documentType && base.Equals(obj);
    }

    public override int GetHashCode()
    {
        // Combines in the document type so that it matches the extra condition in Equals.
        return HashUtil.Combine(base.GetHashCode(), this.documentType.GetHashCode());
    }

    public static GenericDocumentIdentifier FromString<T>(string fullName) where T : class, INamedDocument
    {
        string[] parts = fullName.Split('.');
        if (parts.Length != 2)
            throw new ArgumentException("fullName");
        return new GenericDocumentIdentifier(typeof(T), ModuleIdentifier.FromString(parts[0]), parts[1]);
    }
}
