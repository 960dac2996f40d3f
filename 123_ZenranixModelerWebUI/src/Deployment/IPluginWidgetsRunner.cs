/*
 * Runs the plugin widget installer or bundler for a project directory, returning a Result for each
 * run.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebUI.PluginWidgets;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Deployment
{
    interface IPluginWidgetsRunner
    {
        Result RunInstaller(string projectDir);
        Result RunBundler(string projectDir, IEnumerable<PluginWidgetType> widgets);
    }
}
