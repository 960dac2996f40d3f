/*
 * Returns the open project's working-copy description as JSON, built with a fixed metamodel
 * version string.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage.Json;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
    [Service]
    class WorkingCopyApi : IWorkingCopyApi
    {
        const string METAMODEL_VERSION = "8.5.0";

        public string GetWorkingCopyJson(IProject project)
        {
            return ApiUtil.SerializeObject(new WorkingCopy(project, METAMODEL_VERSION));
        }
    }
}
