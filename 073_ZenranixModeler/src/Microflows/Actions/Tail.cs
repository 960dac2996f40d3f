/*
 * Operation that needs only the input list and yields a list of the same entity. The result type
 * is Unknown when the input is not a list. It uses the common form part and has no extra settings.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Tail")]
    public class Tail : ListOperation
    {
        public Tail(ListOperationAction container) : base(container)
        {
        }

        public override DataType ResultDataType
        {
            get
            {
                DataType listType = GetListType();
                if (!listType.IsList)
                    return DataType.Unknown;

                // A new list type is built from the entity, unlike Head, which returns a single
                // object.
                return DataType.List(listType.EntityId);
            }
        }

        public override IFormPart GetFormPart(List<Variable> scopeVariables)
        {
            return new ListOperationFormPart(this, scopeVariables);
        }
    }
}
