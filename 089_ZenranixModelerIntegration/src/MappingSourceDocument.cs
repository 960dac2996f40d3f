/*
 * Declares an abstract named document, built inside a folder, whose subclasses supply the mapping
 * sources it offers.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration;

[ModelClass("Mappings", "MappingSourceDocument", SdkName = "Mappings$MappingSourceDocument")]
public abstract class MappingSourceDocument : NamedDocument
{
    /// <summary>
    /// Each subclass decides how this sequence is produced.
    /// </summary>
    public abstract IEnumerable<IMappingSource> MappingSources { get; }

    protected MappingSourceDocument(IFolder container, string name)
        : base(container, name)
    {
    }
}
