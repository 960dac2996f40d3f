/*
 * List operation with no member or expression of its own; its result is one object of the input
 * list's entity type.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Head", SdkName = "Microflows$Head")]
    public sealed class Head : ListOperation
    {
        public override DataType ResultDataType
        {
            get
            {
                DataType listType = GetListType();
                // Non-list inputs give Unknown rather than an object type.
                if (!listType.IsList)
                    return DataType.Unknown;

                // A list of entity E yields an object of E.
                return DataType.Object(listType.EntityId);
            }
        }

        public Head(ListOperationAction container) : base(container) {}

        public override string GetHelpPageName()
        {
            return "list-operation";
        }
    }
}
