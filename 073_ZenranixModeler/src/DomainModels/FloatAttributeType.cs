/*
 * Model class for the Float attribute type; its data type and value checks come from
 * FloatAttributeTypeBase, and this class adds the help page and the user-facing description.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "FloatAttributeType", SdkName = "DomainModels$FloatAttributeType")]
    [UIName("Float")]
    public sealed class FloatAttributeType : FloatAttributeTypeBase
    {
        public FloatAttributeType(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "attributes";
        }

        /// <summary>
        /// A fixed English string cast to LocalizableString, almost the same as the Currency type's
        /// text.
        /// </summary>
        public override LocalizableString Description
        {
            get { return (LocalizableString)"A value of type Float is a number with digits after the decimal point.\r\n\r\nNOTE: If you are representing money, we recommend that you use the high-precision Decimal type instead."; }
        }
    }
}
