/*
 * A data set source driven by an optional OQL query. The query context is built from the owning
 * data set's parameters and is passed to the query both when postprocessing and when checking.
 * Column names and types come from the query, and both are empty when no query is set. Setting
 * IgnoreErrorsInQuery skips the query check entirely.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Oql;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.ModelSDK.Structures;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	[ModelClass("DataSets", "OqlDataSetSource", SdkName = "DataSets$OqlDataSetSource")]
	public sealed class OqlDataSetSource : DataSetSource, IPostprocess, IHasUsages, IQueryDataSetSource
	{
		public const bool DEFAULT_IGNORE_ERRORS_IN_QUERY = false;

		private readonly UndoAware<OqlQuery> _query;
		private readonly UndoAware<bool> _ignoreErrorsInQuery;

		public OqlQueryContext GetOqlQueryContext()
		{
			// Builds a new context on each call, so it always reflects the data set's current
			// parameters.
			return new OqlQueryContext(this, Container.Parameters.Cast<IDataSetParameter>());
		}

		public void Postprocess()
		{
			Query?.PostProcess(GetOqlQueryContext());
		}

		[ModelProperty("Query", RetentionType = RetentionType.Model, SdkName = "query", Optional = true)]
		public OqlQuery Query
		{
			get { return _query.Value; }
			set { _query.Value = value; }
		}

		[ModelProperty("IEIQ", RetentionType = RetentionType.Storage, SdkName = "ignoreErrorsInQuery")]
		public bool IgnoreErrorsInQuery
		{
			get { return _ignoreErrorsInQuery.Value; }
			set { _ignoreErrorsInQuery.Value = value; }
		}

		public override List<string> GetColumnNames()
		{
			// A null query gives an empty list rather than null.
			return Query?.GetColumnNames() ?? new List<string>();
		}

		/// <summary>
		/// The types of the query's columns, in the order of GetColumnNames; none without a valid query.
		/// </summary>
		public IEnumerable<DataType> GetColumnTypes()
		{
			return Query?.GetQueryColumns(this).Select(column => column.Type) ?? Enumerable.Empty<DataType>();
		}

		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			Query?.CollectUsages(addUsage, this, "OQL Query");
		}

		public override void Check(IProblems problems)
		{
			// When the flag is set, no query problems are reported at all.
			if (!IgnoreErrorsInQuery)
				Query?.Check(problems, this, GetOqlQueryContext());
		}

		public OqlDataSetSource(IDataSet container) : base(container)
		{
			// A new source starts with no query and with errors not ignored.
			_query = new UndoAware<OqlQuery>(this, null);
			_ignoreErrorsInQuery = new UndoAware<bool>(this, false);
		}
	}
}
