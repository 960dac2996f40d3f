/*
 * Abstract base for numeric attribute types that returns "0" as the default default value and the
 * shared attributes help page. It leaves the data type, description and value checks to
 * subclasses.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "NumericAttributeTypeBase", SdkName = "DomainModels$NumericAttributeTypeBase")]
    public abstract class NumericAttributeTypeBase : AttributeTypeBase
    {
        public override string GetDefaultDefaultValue()
        {
            return "0";
        }

        protected NumericAttributeTypeBase(IDocumentObject container) : base(container) { }

        public override string GetHelpPageName()
        {
            return "attributes";
        }
    }
}
