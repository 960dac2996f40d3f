/*
 * Comparison operation with no behaviour of its own; it returns a Boolean through
 * ComparisonOperation.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Contains")]
    public class Contains : ComparisonOperation
    {
        public Contains(ListOperationAction container) : base(container)
        {
        }
    }
}
