/*
 * Comparison operation with no extra members; ComparisonOperation makes its result Boolean.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Equals")]
    public class Equals : ComparisonOperation
    {
        public Equals(ListOperationAction container) : base(container)
        {
        }
    }
}
