/*
 * Immutable node of a reference tree: a contract's content plus the references it depends on.
 * Those references are enumerated once into a read-only list at construction.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration.DataContract.Parsers;

internal class MetadataReference : IMetadataReference
{
    public MetadataReference(string content, IEnumerable<IMetadataReference> references)
    {
        Content = content;
        References = references.ToList().AsReadOnly();
    }

    public string Content { get; }
    public IReadOnlyCollection<IMetadataReference> References { get; }
}
