/*
 * Plugin class marked as a service; all behaviour comes from PluginBase.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ExcelDataImporter
{
    [Service]
    public class ExcelDataImporterPlugin : Zenranix.Modeler.Plugins.PluginBase<ExcelDataImporterPlugin>
    {
    }
}
