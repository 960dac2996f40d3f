/*
 * Base for list operations that combine the input list with a second variable and whose result has
 * the same type as the input list.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "BinaryListOperation")]
    public abstract class BinaryListOperation : BinaryOperation
    {
        protected BinaryListOperation(ListOperationAction container) : base(container)
        {
        }

        public override DataType ResultDataType
        {
            get { return GetListType(); }
        }
    }
}
