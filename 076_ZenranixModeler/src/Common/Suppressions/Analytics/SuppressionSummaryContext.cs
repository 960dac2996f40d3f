/*
 * Scope of a suppression rule. SuppressionRuleSummary writes each value as lowercase text.
 */
namespace Zenranix.Modeler.Common.Suppressions.Analytics
{
    public enum SuppressionSummaryContext
    {
        Document,
        Module,
        Project
    }
}
