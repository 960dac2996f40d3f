/*
 * Declares generating files for a project and two preparation steps, each of which returns success
 * or failure as a Result.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    public interface ICommitFileManager
    {
        void GenerateFiles(IProject project);
        Result DoFileManagement(IProject project);
        Result ExecuteNonVersionControlPreparers(IProject project);
    }
}
