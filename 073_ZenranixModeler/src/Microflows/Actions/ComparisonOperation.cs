/*
 * Base for operations that compare the input list with a second variable; the result is always
 * Boolean, whatever the operands' types.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "ComparisonOperation")]
    public abstract class ComparisonOperation : BinaryOperation
    {
        protected ComparisonOperation(ListOperationAction container) : base(container)
        {
        }

        public override DataType ResultDataType
        {
            get { return DataType.Boolean; }
        }
    }
}
