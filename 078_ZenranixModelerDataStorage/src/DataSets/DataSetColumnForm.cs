using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	/// <summary>
	/// The add and edit dialog of a column of a data set's Java action source (DataSetEditor's column grid):
	/// its name, unique among the source's columns, and its type, of the kinds the generated Java can return
	/// (DataSetCode.ColumnTypeClass). OK writes both to the column.
	/// </summary>
	public class DataSetColumnForm : DataSetItemForm
	{
		private static readonly DataTypeKind[] columnKinds =
		{
			DataTypeKind.Boolean, DataTypeKind.DateTime, DataTypeKind.Decimal, DataTypeKind.Enumeration,
			DataTypeKind.Float, DataTypeKind.Integer, DataTypeKind.String
		};

		private readonly DataSetColumn column;

		public DataSetColumnForm(DataSetColumn column, bool isNew)
			: base(isNew ? "Add Column" : "Edit Column", column.Container.Container.Container, column.Name, column.Type, columnKinds)
		{
			this.column = column;
		}

		protected override NameConfig NameConfig => DataSetColumn.NameConfig;

		protected override IEnumerable<string> OtherNames => column.Container.Columns.Where(c => c != column).Select(c => c.Name);

		protected override void Apply(string name, DataType type)
		{
			column.Name = name;
			column.Type = type;
		}
	}
}
