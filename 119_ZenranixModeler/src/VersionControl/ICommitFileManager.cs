/*
 * Generates files for a project and performs file management, and the file-management call reports
 * its outcome as a Result.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    public interface ICommitFileManager
    {
        void GenerateFiles(IProject project);
        Result DoFileManagement(IProject project);
    }
}
