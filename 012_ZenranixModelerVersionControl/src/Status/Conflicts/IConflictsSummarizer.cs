/*
 * Contract for turning one conflict status item into an optional summary.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Status.Conflicts;

internal interface IConflictsSummarizer
{
    Option<ConflictsSummary> GetConflictsSummary(ConflictStatusItem item);
}
