/*
 * Contract for packaging a project's JavaScript actions, with a production flag, returning a
 * Result.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Deployment.JsActions
{
    public interface IJavaScriptActionsPackager
    {
        Result Package(IProject project, bool production);
    }
}
