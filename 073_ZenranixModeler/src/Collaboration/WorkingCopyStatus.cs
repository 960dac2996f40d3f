/*
 * Immutable pair of flags saying whether a working copy is outdated and whether it is a
 * collaboration working copy.
 */
namespace Zenranix.Modeler.Collaboration
{
    public readonly struct WorkingCopyStatus
    {
        public bool IsOutdated { get; }
        public bool IsCollaboration { get; }

        public WorkingCopyStatus(bool isOutdated, bool isCollaboration)
        {
            IsOutdated = isOutdated;
            IsCollaboration = isCollaboration;
        }
    }
}
