/*
 * Binary list operation with no own members; BinaryListOperation gives it the input list's type.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Intersect")]
    public class Intersect : BinaryListOperation
    {
        public Intersect(ListOperationAction container) : base(container)
        {
        }
    }
}
