/*
 * A data set source whose columns are declared by hand in an undo-aware list. Column names are
 * read straight from that list, and Check reports names that occur more than once.
 */
using System;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.ModelSDK.Structures;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	[ModelClass("DataSets", "JavaDataSetSource", SdkName = "DataSets$JavaDataSetSource")]
	public sealed class JavaDataSetSource : DataSetSource, IColumnsDataSetSource
	{
		private readonly UndoAwareList<DataSetColumn> columns;

		[ModelProperty("Columns", RetentionType = RetentionType.Model, SdkName = "columns")]
		public IList<DataSetColumn> Columns
		{
			get { return columns; }
		}

		public override List<string> GetColumnNames()
		{
			return columns.Select(c => c.Name).ToList();
		}

		public override void Check(IProblems problems)
		{
			// Names are compared with an invariant, case-insensitive comparer, so "Id" and "ID"
			// count as duplicates; one error is added for each name that Duplicates returns.
			var duplicateColumnNames = GetColumnNames().Duplicates(s => s, StringComparer.InvariantCultureIgnoreCase);

			foreach (var duplicateColumnName in duplicateColumnNames)
			{
				problems.AddError(ProblemDescriptions.CE0172__DUPLICATE_COLUMN_NAME(duplicateColumnName)).At(this);
			}
		}

		/// <summary>
		/// Exposes the same list through the interface, typed as IDataSetColumn.
		/// </summary>
		IEnumerable<IDataSetColumn> IColumnsDataSetSource.Columns => Columns;

		public JavaDataSetSource(IDataSet container) : base(container)
		{
			columns = new UndoAwareList<DataSetColumn>(this);
		}
	}
}
