/*
 * Saves a project to a file path with progress reporting and returns a Result.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Packages
{
    using Zenranix.Modeler.Utility;

    public interface IBsonProjectSaver
    {
        Result SaveProject(IProject project, string filePath, IProgressInfo info);
    }
}
