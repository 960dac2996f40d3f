using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	/// <summary>
	/// The add and edit dialog of a data set's parameter (DataSetEditor's parameter grid): its name, unique
	/// among the data set's parameters, and its type, of the kinds the generated Java takes
	/// (DataSetCode.ParameterType; a decimal only as a range). OK writes both to the parameter.
	/// </summary>
	public class DataSetParameterForm : DataSetItemForm
	{
		private static readonly DataTypeKind[] parameterKinds =
		{
			DataTypeKind.Boolean, DataTypeKind.DateTime, DataTypeKind.DateTimeRange, DataTypeKind.DecimalRange,
			DataTypeKind.Enumeration, DataTypeKind.Float, DataTypeKind.FloatRange, DataTypeKind.Integer,
			DataTypeKind.IntegerRange, DataTypeKind.Object, DataTypeKind.List, DataTypeKind.String
		};

		private readonly IDataSetParameter parameter;

		public DataSetParameterForm(IDataSetParameter parameter, bool isNew)
			: base(isNew ? "Add Parameter" : "Edit Parameter", DataSetOf(parameter).Container, parameter.Name, parameter.Type, parameterKinds)
		{
			this.parameter = parameter;
		}

		private static IDataSet DataSetOf(IDataSetParameter parameter) => ((DataSetParameter)parameter).Container;

		protected override NameConfig NameConfig => DataSetParameter.NameConfig;

		protected override IEnumerable<string> OtherNames => DataSetOf(parameter).Parameters.Where(p => p != parameter).Select(p => p.Name);

		protected override void Apply(string name, DataType type)
		{
			parameter.Name = name;
			parameter.Type = type;
		}
	}
}
