/*
 * List operation that takes the input list and keeps elements by an attribute, through
 * InspectAttribute; its result has the same type as the input list.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Filter")]
    public class Filter : InspectAttribute
    {
        public Filter(ListOperationAction container) : base(container)
        {
        }

        /// <summary>
        /// Filtering keeps the input's type, so a list of some entity stays a list of that entity.
        /// </summary>
        public override DataType ResultDataType
        {
            get
            {
                return GetListType();
            }
        }
    }
}
