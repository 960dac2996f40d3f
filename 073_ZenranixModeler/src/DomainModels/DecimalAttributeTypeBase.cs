/*
 * Abstract step for decimal attribute types that only adds the shared attributes help page. Unlike
 * the integer base, it leaves GetDataType to its subclasses.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "DecimalAttributeTypeBase", SdkName = "DomainModels$DecimalAttributeTypeBase")]
    public abstract class DecimalAttributeTypeBase : NumericAttributeTypeBase
    {
        protected DecimalAttributeTypeBase(IDocumentObject container) : base(container) { }

        public override string GetHelpPageName()
        {
            return "attributes";
        }
    }
}
