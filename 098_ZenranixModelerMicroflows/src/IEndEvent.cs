/*
 * An end event that summarizes its expression as a string.
 */
namespace Zenranix.Modeler.Microflows
{
    public interface IEndEvent
    {
        string GetExpressionSummary();
    }
}
