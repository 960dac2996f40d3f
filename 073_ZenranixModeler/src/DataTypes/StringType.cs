/*
 * Storage model class for the string data type; ToDataType returns DataType.String and the help
 * page is "data-types".
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
    [ModelClass(Container = "DataTypes", ShortName = "StringType", SdkName = "DataTypes$StringType")]
    public sealed class StringType : DataTypeStorage
    {
        public override DataType ToDataType()
        {
            return DataType.String;
        }

        public StringType(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "data-types";
        }
    }
}
