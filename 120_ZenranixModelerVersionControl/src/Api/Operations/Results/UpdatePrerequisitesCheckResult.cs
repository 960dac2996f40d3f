/*
 * Holds two flags fixed at construction: whether incoming changes exist and whether uncommitted
 * changes exist.
 */
namespace Zenranix.Modeler.VersionControl.Api.Operations.Results
{
    public class UpdatePrerequisitesCheckResult
    {
        public UpdatePrerequisitesCheckResult(bool hasIncomingChanges, bool hasUncommitedChanges)
        {
            HasIncomingChanges = hasIncomingChanges;
            HasUncommitedChanges = hasUncommitedChanges;
        }

        public bool HasIncomingChanges { get; }

        public bool HasUncommitedChanges { get; }
    }
}
