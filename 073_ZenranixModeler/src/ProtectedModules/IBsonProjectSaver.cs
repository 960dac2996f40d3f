/*
 * Saves a project to the given file path and reports success or failure as a Result.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProtectedModules
{
    public interface IBsonProjectSaver
    {
        Result SaveProject(IProject project, string filePath);
    }
}
