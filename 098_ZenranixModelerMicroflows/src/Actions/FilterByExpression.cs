/*
 * An expression list operation whose result keeps the list's own type; the expression handling,
 * checks and context come from ExpressionListOperation.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "FilterByExpression", SdkName = "Microflows$FilterByExpression")]
    [UIName("Filter by expression")]
    public sealed class FilterByExpression : ExpressionListOperation
    {
        public override DataType ResultDataType
        {
            get { return GetListType(); }
        }

        public FilterByExpression(ListOperationAction container) : base(container)
        {
        }
    }
}
