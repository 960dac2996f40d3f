/*
 * Two flags checked before deployment: whether there are outgoing commits and whether uncommitted
 * changes exist. Both are stored as given.
 */
namespace Zenranix.Modeler.Core.VersionControl.Operations.Results
{
    public class DeployPrerequisitesResult
    {
        public DeployPrerequisitesResult(bool hasOutgoingCommits, bool uncommittedChanges)
        {
            HasOutgoingCommits = hasOutgoingCommits;
            UncommittedChanges = uncommittedChanges;
        }

        public bool HasOutgoingCommits { get; }
        public bool UncommittedChanges { get; }
    }
}
