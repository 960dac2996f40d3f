/*
 * Contract for handling widget packages: preparing and scaffolding work against a deployment
 * directory, building works against the project, and building and scaffolding return a Result.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.WidgetPackages;

namespace Zenranix.Modeler.WebUI.Deployment
{
    public interface IWidgetsBuilder
    {
        void PrepareWidgets(IEnumerable<WidgetPackage> packages, string deploymentDir);

        Result BuildWidgets(IEnumerable<WidgetPackage> packages, IProject project);

        Result ScaffoldWidgets(IEnumerable<WidgetPackage> packages, string deploymentDir);
    }
}
