/*
 * Registers published OData services as a named document type under the services category. Its
 * identifiers combine the module identifier with the document name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

[Service]
public class PublishedODataServiceDocumentType : NamedDocumentType<PublishedODataService>
{
    private IExperimentalSettingsProvider _experimentalSettingsProvider;

    public PublishedODataServiceDocumentType(IExperimentalSettingsProvider experimentalSettingsProvider)
    {
        _experimentalSettingsProvider = experimentalSettingsProvider;
    }

    public override LocalizableString Name
    {
        // The setting is read on every access, so toggling the GraphQL feature changes the
        // displayed name without recreating the type.
        get => (LocalizableString)(_experimentalSettingsProvider.GetSettingValue(ExperimentalFeature.PublishGraphQL) ? "Published OData/GraphQL service" : "Published OData service");
    }

    public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;

    public override Identifier CreateIdentifier(IModule module, string name)
    {
        return new PublishedODataServiceIdentifier(module.Identifier, name);
    }
}
