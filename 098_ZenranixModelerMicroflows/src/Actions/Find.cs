/*
 * Inspect-attribute list operation whose result is one object of the input list's entity type.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Find", SdkName = "Microflows$Find")]
    public sealed class Find : InspectAttribute
    {
        public override DataType ResultDataType
        {
            get
            {
                var listType = GetListType();
                // A non-list input gives Unknown instead of an object type.
                if (!listType.IsList)
                    return DataType.Unknown;

                // For a list of entity E, the result is an object of E.
                return DataType.Object(listType.EntityId);
            }
        }

        public Find(ListOperationAction container): base(container) { }

        public override string GetHelpPageName()
        {
            return "list-operation";
        }
    }
}
