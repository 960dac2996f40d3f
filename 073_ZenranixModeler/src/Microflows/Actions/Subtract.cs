/*
 * Binary list operation without own members; BinaryListOperation makes its result the input list's
 * type.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Subtract")]
    public class Subtract : BinaryListOperation
    {
        public Subtract(ListOperationAction container) : base(container)
        {
        }
    }
}
