/*
 * Reads plugin widget types from the widgets found at a given path.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PackageReader
{
    interface IPluginWidgetPackageReader
    {
        IEnumerable<PluginWidgetType> Read(string widgetsPath);
    }
}
