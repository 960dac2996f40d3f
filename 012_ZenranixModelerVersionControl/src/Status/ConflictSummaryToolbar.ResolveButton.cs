using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Status
{
    /// <summary>
    /// The resolve button of the conflict summary toolbar (the rest of the class is in ConflictSummaryToolbar.cs).
    /// </summary>
    internal partial class ConflictSummaryToolbar
    {
        /// <summary>
        /// Added only when there is a conflict resolution to begin; clicking it begins that resolution.
        /// </summary>
        private void CreateResolveButton()
        {
            beginConflictResolutionAction.Do(action => AddButton(EtoIcons.Check, action, "Resolve"));
        }
    }
}
