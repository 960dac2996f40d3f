using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebServer;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    [Service]
    public class IntegrationOverviewService : IIntegrationOverviewService
    {
        private readonly IModelerWebServer modelerWebServer;

        public IntegrationOverviewService(IModelerWebServer modelerWebServer)
        {
            this.modelerWebServer = modelerWebServer;
        }

        public IApiBuilder CreateApiBuilder() => new ApiView();

        public IApiElementGroupBuilder CreateApiElementGroupBuilder() => new ApiElementGroupView();

        public IHtmlListBuilder CreateHtmlListBuilder() => new HtmlListBuilder();

        /// <summary>
        /// A static image of a visualizer (its StaticImages, by file name), as a file of the IDE's web server, under the
        /// visualizer's ID. No handler of the web server serves these files: the IDE has no integration overview to show them.
        /// </summary>
        public string FullUrl(string apiVisualizerId, string fileName) => modelerWebServer.GetUrl($"/integration-overview/{apiVisualizerId}/{fileName}");
    }
}
