/*
 * Describes the published REST service document kind: its display name, its place in the
 * integration plugin's services category, and how identifiers are built for new documents of this
 * kind.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration;

[Service]
public class PublishedRestServiceDocumentType : NamedDocumentType<PublishedRestService>
{
    /// <inheritdoc />
    public override LocalizableString Name => "Published REST service";

    public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;

    /// <inheritdoc />
    public override Identifier CreateIdentifier(IModule module, string name)
    {
        // Combines the owning module's identifier with the requested name into the
        // service-specific identifier type.
        return new PublishedRestServiceIdentifier(module.Identifier, name);
    }
}
