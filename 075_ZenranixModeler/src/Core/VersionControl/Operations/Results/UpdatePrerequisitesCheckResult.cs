/*
 * Result of an update prerequisites check, holding only whether incoming changes exist.
 */
namespace Zenranix.Modeler.Core.VersionControl.Operations.Results
{
    public class UpdatePrerequisitesCheckResult
    {
        public UpdatePrerequisitesCheckResult(bool hasIncomingChanges)
        {
            HasIncomingChanges = hasIncomingChanges;
        }

        public bool HasIncomingChanges { get; }
    }
}
