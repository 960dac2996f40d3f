/*
 * An expression list operation whose result is a single object of the list's entity.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "FindByExpression", SdkName = "Microflows$FindByExpression")]
    [UIName("Find by expression")]
    public sealed class FindByExpression : ExpressionListOperation
    {
        public override DataType ResultDataType
        {
            get
            {
                var type = GetListType();
                // When the selected variable is not a list the result is Unknown; for a list of
                // Order it is an Order object.
                if (!type.IsList)
                {
                    return DataType.Unknown;
                }

                return DataType.Object(type.EntityId);
            }
        }

        public FindByExpression(ListOperationAction container) : base(container)
        {
        }
    }
}
