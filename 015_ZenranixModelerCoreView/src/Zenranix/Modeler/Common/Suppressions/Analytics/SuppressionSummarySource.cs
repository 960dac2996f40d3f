/*
 * Source of a suppression summary: a form or the menu.
 */
namespace Zenranix.Modeler.Common.Suppressions.Analytics
{
    public enum SuppressionSummarySource
    {
        Form,
        Menu
    }
}
