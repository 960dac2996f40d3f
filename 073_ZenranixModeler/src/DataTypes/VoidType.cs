/*
 * Storage model class for the void data type; ToDataType returns DataType.Void and the help page
 * is "data-types".
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
    [ModelClass(Container = "DataTypes", ShortName = "VoidType", SdkName = "DataTypes$VoidType")]
    public sealed class VoidType : DataTypeStorage
    {
        public override DataType ToDataType()
        {
            return DataType.Void;
        }

        public VoidType(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "data-types";
        }
    }
}
