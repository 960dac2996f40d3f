using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Manages the adding and removing local commit files.
    /// </summary>
    public interface ICommitFileManager
    {
        /// <summary>
        /// Generates local commit files if they aren't been found on file system.
        /// </summary>
        /// <param name="project">The project associated to the commit files</param>
        void GenerateFiles(IProject project);

        /// <summary>
        /// Remove selected commit files from the local repository.
        /// </summary>
        /// <param name="project">The project associated to the commit files</param>
        Result DoFileManagement(IProject project);
    }

}
