/*
 * Operation that needs only the input list and yields an object of that list's entity. The result
 * type is Unknown when the input is not a list. It uses the common form part and has no extra
 * settings.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Head")]
    public class Head : ListOperation
    {
        public Head(ListOperationAction container) : base(container)
        {
        }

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

        public override IFormPart GetFormPart(List<Variable> scopeVariables)
        {
            // Only the shared list operation controls are shown, because there is nothing else to
            // configure.
            return new ListOperationFormPart(this, scopeVariables);
        }
    }
}
