/*
 * Declares the version control dialogs: history for the whole project or for one unit, selecting a
 * revision, the revisions between two points, and changes on disk.
 */
using System;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl
{
    public interface IVersionControlForms
    {
        void ShowHistoryForm(bool isSprintrProject);

        void ShowHistoryForm(IStorageUnit unit, bool isSprintrProject);

        /// <summary>
        /// checkCommit defaults to null, and the user's choice comes back wrapped in a
        /// SelectorResult.
        /// </summary>
        SelectorResult<ICommitInfo> ShowSelectRevisionForm(IRemoteRepository remoteRepository, IGitBranch branch, bool isSprintrProject, Func<ICommitInfo, bool> checkCommit = null);

        void ShowRevisionsForm(Revision start, Revision end, bool isSprintrProject);

        void ShowChangesOnDiskForm(bool showButtons);
    }
}
