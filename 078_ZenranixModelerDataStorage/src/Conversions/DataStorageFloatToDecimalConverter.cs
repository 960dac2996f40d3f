/*
 * Retypes float-based data set fields to decimal: Float columns become Decimal, FloatRange
 * parameters become DecimalRange, and any other object or type is left unchanged.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.DomainModels.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.Conversions
{
	[ServiceAttribute]
	internal class DataStorageFloatToDecimalConverter : IFloatToDecimalObjectConverter
	{
		public void ConvertFloatToDecimal(IStorageObject obj)
		{
			DataSetColumn column = obj as DataSetColumn;
			if (column != null && column.Type == DataType.Float)
			{
				column.Type = DataType.Decimal;
			}
			else
			{
				// This branch is also reached for non-Float columns, where the cast gives null, so
				// nothing changes.
				DataSetParameter param = obj as DataSetParameter;
				if (param != null && param.Type == DataType.FloatRange)
				{
					param.Type = DataType.DecimalRange;
				}
			}
		}
	}
}
