using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.IntegrationOverview;

/// <summary>
/// This plugin provides an overview of imported integrations.
/// </summary>
[Service]
public class IntegrationOverviewPlugin : Plugins.PluginBase<IntegrationOverviewPlugin>
{
    /// <summary>
    /// The base class supplies all plugin behaviour; the constructor takes no services.
    /// </summary>
    public IntegrationOverviewPlugin()
    {
    }
}
