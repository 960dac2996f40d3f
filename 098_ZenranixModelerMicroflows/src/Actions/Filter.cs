/*
 * Inspect-attribute list operation whose result type is the input variable's type, passed through
 * unchanged with no list check, unlike the operations that return a single object.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "Filter", SdkName = "Microflows$Filter")]
    public sealed class Filter : InspectAttribute
    {
        public override DataType ResultDataType
        {
            get { return GetListType(); }
        }

        public Filter(ListOperationAction container): base(container) { }

        public override string GetHelpPageName()
        {
            return "list-operation";
        }
    }
}
