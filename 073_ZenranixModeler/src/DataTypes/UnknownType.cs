/*
 * Storage model class for the unknown data type; ToDataType returns DataType.Unknown and the help
 * page is "data-types".
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
    [ModelClass(Container = "DataTypes", ShortName = "UnknownType", SdkName = "DataTypes$UnknownType")]
    public sealed class UnknownType : DataTypeStorage
    {
        public override DataType ToDataType()
        {
            return DataType.Unknown;
        }

        public UnknownType(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "data-types";
        }
    }
}
