/*
 * List operation whose result is a list of the same entity as the input list.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Tail", SdkName = "Microflows$Tail")]
    public sealed class Tail : ListOperation
    {
        public override DataType ResultDataType
        {
            get
            {
                DataType listType = GetListType();
                // A non-list input gives Unknown.
                if (!listType.IsList)
                    return DataType.Unknown;

                // The list type is rebuilt from the entity, so a list of E gives a list of E.
                return DataType.List(listType.EntityId);
            }
        }

        public Tail(ListOperationAction container) : base(container) { }

        public override string GetHelpPageName()
        {
            return "list-operation";
        }
    }
}
