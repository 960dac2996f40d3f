/*
 * Read-only value pairing whether a working copy is outdated with whether it is a collaboration
 * copy.
 */
namespace Zenranix.Modeler.Collaboration
{
    public struct WorkingCopyStatus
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
