/*
 * Origin values for a suppression summary, written as "form" or "menu".
 */
namespace Zenranix.Modeler.Common.Suppressions.Analytics
{
    public enum SuppressionSummarySource
    {
        Form,
        Menu
    }
}
