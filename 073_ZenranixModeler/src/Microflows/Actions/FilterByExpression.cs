/*
 * Expression-driven filter whose result has the same type as the input list; the expression
 * handling comes from ExpressionListOperation.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "FilterByExpression", SdkName = "Microflows$FilterByExpression")]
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
