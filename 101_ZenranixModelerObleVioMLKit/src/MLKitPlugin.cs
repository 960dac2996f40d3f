/*
 * Registers the ML kit plugin as a service; it has no members beyond its base class.
 */
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.MLKit.Import;

namespace Zenranix.Modeler.ObleVio.MLKit
{
    [Service]
    public class MLKitPlugin : PluginBase<MLKitPlugin>
    {
    }
}
