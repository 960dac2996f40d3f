/*
 * Enum with two values, Form and Menu, naming a source.
 */
namespace Zenranix.Modeler.Core.View.Common.Suppressions
{
    public enum SuppressionSummarySource
    {
        Form,
        Menu
    }
}
