/*
 * Identifies a published REST service document by its module identifier and name, passing both
 * unchanged to the generic named-document identifier base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration;

public class PublishedRestServiceIdentifier : NamedDocumentIdentifier<PublishedRestServiceIdentifier, PublishedRestService>
{
    /// <inheritdoc />
    public PublishedRestServiceIdentifier(ModuleIdentifier moduleIdentifier, string name) : base(moduleIdentifier, name)
    {
    }
}
