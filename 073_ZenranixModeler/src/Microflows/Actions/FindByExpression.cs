/*
 * Expression-driven search over the input list, with expression handling inherited from
 * ExpressionListOperation. It returns one object of the list's entity, or Unknown when the input
 * is not a list.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "FindByExpression", SdkName = "Microflows$FindByExpression")]
    public sealed class FindByExpression : ExpressionListOperation
    {
        public override DataType ResultDataType
        {
            get
            {
                DataType listType = GetListType();
                if (!listType.IsList)
                    return DataType.Unknown;

                return DataType.Object(listType.EntityId);
            }
        }

        public FindByExpression(ListOperationAction container) : base(container)
        {
        }
    }
}
