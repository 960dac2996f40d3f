/*
 * Storage model class for the integer data type; ToDataType returns DataType.Integer and the help
 * page is "data-types".
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
    [ModelClass(Container = "DataTypes", ShortName = "IntegerType", SdkName = "DataTypes$IntegerType")]
    public sealed class IntegerType : DataTypeStorage
    {
        public override DataType ToDataType()
        {
            return DataType.Integer;
        }

        public IntegerType(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "data-types";
        }
    }
}
