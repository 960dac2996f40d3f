/*
 * Storage model class for the decimal data type; ToDataType returns DataType.Decimal and the help
 * page is "data-types".
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
    [ModelClass(Container = "DataTypes", ShortName = "DecimalType", SdkName = "DataTypes$DecimalType")]
    public sealed class DecimalType : DataTypeStorage
    {
        public override DataType ToDataType()
        {
            return DataType.Decimal;
        }

        public DecimalType(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "data-types";
        }
    }
}
