/*
 * Storage model class for the empty data type; ToDataType returns DataType.Empty and the help page
 * is "data-types".
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
    [ModelClass(Container = "DataTypes", ShortName = "EmptyType", SdkName = "DataTypes$EmptyType")]
    public sealed class EmptyType : DataTypeStorage
    {
        public override DataType ToDataType()
        {
            return DataType.Empty;
        }

        public EmptyType(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "data-types";
        }
    }
}
