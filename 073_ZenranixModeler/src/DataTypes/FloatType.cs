/*
 * Storage model class for the float data type; ToDataType returns DataType.Float and the help page
 * is "data-types".
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
    [ModelClass(Container = "DataTypes", ShortName = "FloatType", SdkName = "DataTypes$FloatType")]
    public sealed class FloatType : DataTypeStorage
    {
        public override DataType ToDataType()
        {
            return DataType.Float;
        }

        public FloatType(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "data-types";
        }
    }
}
