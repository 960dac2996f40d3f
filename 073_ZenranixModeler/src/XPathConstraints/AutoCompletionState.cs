/*
 * Memberless abstract base from which the document's state classes derive.
 */
namespace Zenranix.Modeler.XPathConstraints
{
    public abstract class AutoCompletionState
    {
    }
}
