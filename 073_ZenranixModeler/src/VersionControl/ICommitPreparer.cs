/*
 * Declares the steps that ready a project for commit: prerequisite checks, building preparation
 * state, and adding generation and file-management steps to a process.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl
{
    interface ICommitPreparer
    {
        bool CheckPrerequisites(IProject project);
        CommitPreparationState PrepareCommit(IProject project, bool silent);
        void AddGenerateFilesStep(IProject project, IProcess process);
        void AddFileManagementStep(IProject project, IProcess process, bool forSilentCommit);
    }
}
