/*
 * Saves a project to a file path and returns a Result, and the progress info may be left null by
 * default.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Operations
{
    using Zenranix.Modeler.Utility;
    using Zenranix.ServiceModel.Proxies;

    public interface IProjectSaver
    {
        Result SaveProject(IProject project, string filePath, IProgressInfo info = null);
    }
}
