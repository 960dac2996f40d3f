/*
 * Attribute-based search over the input list, through InspectAttribute. Its result is a single
 * object of the list's entity.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Find")]
    public class Find : InspectAttribute
    {
        public Find(ListOperationAction container) : base(container)
        {
        }

        public override DataType ResultDataType
        {
            get
            {
                DataType listType = GetListType();
                // Returns Unknown instead of an object type when the input is not a list.
                if (!listType.IsList)
                    return DataType.Unknown;

                return DataType.Object(listType.EntityId);
            }
        }
    }
}
