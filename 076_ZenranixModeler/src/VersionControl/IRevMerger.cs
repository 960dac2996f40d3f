/*
 * Merges into a project either by merge type or from a branch over a revision range, the latter
 * returning a success flag.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.VersionControl
{
    public interface IRevMerger
    {
        void Merge(IProject project, MergeType mergeType);
        bool Merge(IProject project, IRevLine branch, long startRevision, long endRevision);
    }
}
