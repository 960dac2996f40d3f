/*
 * Checks commit prerequisites and prepares a commit state. It also adds file-generation and
 * file-management steps to a progress process, and the file-management step is told whether the
 * commit is silent.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl
{
    internal interface ICommitPreparer
    {
        bool CheckPrerequisites(IProject project);
        CommitPreparationState PrepareCommit(IProject project, bool silent);
        void AddGenerateFilesStep(IProject project, IProcess process);
        void AddFileManagementStep(IProject project, IProcess process, bool forSilentCommit);
    }
}
