/*
 * Extends the general deployment worker contract with one read-write flag for whether release
 * bundles are enabled.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Analytics.Native;

namespace Zenranix.Modeler.WebUI.Deployment.Native
{
    public interface INativeDeploymentWorker : Zenranix.Modeler.Deployment.IDeploymentWorker
    {
        bool ReleaseBundlesEnabled { get; set; }
    }
}
