/*
 * Storage model class for the date-time data type; ToDataType returns DataType.DateTime and the
 * help page is "data-types".
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
    [ModelClass(Container = "DataTypes", ShortName = "DateTimeType", SdkName = "DataTypes$DateTimeType")]
    public sealed class DateTimeType : DataTypeStorage
    {
        public override DataType ToDataType()
        {
            return DataType.DateTime;
        }

        public DateTimeType(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "data-types";
        }
    }
}
