/*
 * Abstract step for integer attribute types that fixes the data type to DataType.Integer. Because
 * the override is sealed, no subclass can report another type. The help page is the shared
 * attributes topic.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "IntegerAttributeTypeBase", SdkName = "DomainModels$IntegerAttributeTypeBase")]
    public abstract class IntegerAttributeTypeBase : NumericAttributeTypeBase
    {
        public sealed override DataType GetDataType()
        {
            return DataType.Integer;
        }

        protected IntegerAttributeTypeBase(IDocumentObject container) : base(container) { }

        public override string GetHelpPageName()
        {
            return "attributes";
        }
    }
}
