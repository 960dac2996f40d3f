/*
 * Model class for the Currency attribute type. It inherits the Float data type and number
 * validation from FloatAttributeTypeBase, and supplies only its help page name and the description
 * shown to the user.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "CurrencyAttributeType", SdkName = "DomainModels$CurrencyAttributeType")]
    [UIName("Currency")]
    public sealed class CurrencyAttributeType : FloatAttributeTypeBase
    {
        public CurrencyAttributeType(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "attributes";
        }

        /// <summary>
        /// The text differs from the Float type's description only in the type name.
        /// </summary>
        public override LocalizableString Description
        {
            get { return (LocalizableString)"A value of type Currency is a number with digits after the decimal point.\r\n\r\nNOTE: If you are representing money, we recommend that you use the high-precision Decimal type instead."; }
        }
    }
}
