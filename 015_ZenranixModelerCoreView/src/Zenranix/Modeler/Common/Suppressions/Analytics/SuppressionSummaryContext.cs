/*
 * Scope that a suppression summary covers: a document, a module or the project.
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
