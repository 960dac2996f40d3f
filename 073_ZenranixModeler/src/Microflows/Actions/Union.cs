/*
 * Binary list operation with no own members; it is also the default operation of a new
 * ListOperationAction.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Union")]
    public class Union : BinaryListOperation
    {
        public Union(ListOperationAction container) : base(container)
        {
        }
    }
}
