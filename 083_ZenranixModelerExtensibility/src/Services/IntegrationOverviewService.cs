using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Builds what the extensions' API visualizers show in the integration overview.
    /// </summary>
    [Service]
    public class IntegrationOverviewService : IIntegrationOverviewService
    {
        public IApiBuilder CreateApiBuilder() => throw ExtensionServices.NoViewHost();

        public IApiElementGroupBuilder CreateApiElementGroupBuilder() => throw ExtensionServices.NoViewHost();

        public IHtmlListBuilder CreateHtmlListBuilder() => throw ExtensionServices.NoViewHost();

        public string FullUrl(string apiVisualizerId, string fileName) => throw ExtensionServices.NoViewHost();
    }
}
