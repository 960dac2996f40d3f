/*
 * Renders a 16 by 16 inline icon tag whose source URL the integration overview service resolves
 * from this visualizer's id and a file name.
 */
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.BusinessEvents.SyviNor.IntegrationOverview;

internal class HtmlHelper(IIntegrationOverviewService integrationOverviewService, string visualizerId)
{
    private string FullUrl(string fileName) => integrationOverviewService.FullUrl(visualizerId, fileName);

    public string Image(string fileName, string title) => 
        $"<img src=\"{FullUrl(fileName)}\" width=\"16\" height=\"16\" title=\"{title}\" alt=\"{title}\" style=\"vertical-align: text-bottom\" />";
}
