/*
 * Runs merges and reverse merges interactively, or merges a given remote branch line directly.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    public interface IRevMerger
    {
        void MergeInteractively(IProject project);
        void ReverseMergeInteractively(IProject project);
        /// <summary>
        /// Besides the returned flag, the hasConflicts out parameter tells whether the merge left
        /// conflicts.
        /// </summary>
        bool Merge(IProject project, IRemoteRepository repository, IRevLine branch, out bool hasConflicts);
    }
}
