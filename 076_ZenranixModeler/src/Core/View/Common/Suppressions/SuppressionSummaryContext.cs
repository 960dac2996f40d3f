/*
 * Enum of three scope values: Document, Module and Project.
 */
namespace Zenranix.Modeler.Core.View.Common.Suppressions
{
    public enum SuppressionSummaryContext
    {
        Document,
        Module,
        Project
    }
}
